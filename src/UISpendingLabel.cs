using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating label over the map showing a resource spent ("-N") or gained ("+N") with its icon. It
/// rises for lifetime seconds and then destroys itself.
/// </summary>
public class UISpendingLabel : MonoBehaviour
{
    public Text amountText;
    public Image resourceIcon;
    private float lifetime = 2f;
    private float riseSpeed = 0.5f;

    private float timer = 0;

    public void SetResource(ResourceAmountPair resource, Vector3 worldPos, bool spent = true)
    {
        transform.position = worldPos;
        amountText.text = (spent ? "-" : "+") + resource.amount;
        resourceIcon.sprite = EconomyManager.instance.GetResourceIcon(resource.name);
    }

    /// <summary>
    /// Real time, so labels still go away while the game is paused.
    /// </summary>
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= lifetime)
        {
            Destroy(gameObject);
            return;
        }

        transform.position += new Vector3(0, riseSpeed * Time.deltaTime, 0);
    }
}
