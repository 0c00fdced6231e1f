using UnityEngine;

/// <summary>
/// Bar over an NPC that fills from empty to full over the duration of the work, in game seconds.
/// It hides itself when End is called or once it is full.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    /// <summary>
    /// The fill sprite, a child of the bar. Its x scale runs from 0 to 1, so its sprite's pivot
    /// sits on its left edge.
    /// </summary>
    public Transform fill;

    private float duration;
    private float timer;

    public void Begin(float time)
    {
        duration = time;
        timer = 0;
        SetFill(0);
        gameObject.SetActive(true);
    }

    public void End()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        timer += GameManager.instance.GetGameTimeSecondsDelta();
        if (timer >= duration)
            gameObject.SetActive(false);
        else
            SetFill(timer / duration);
    }

    private void SetFill(float progress)
    {
        fill.localScale = new Vector3(progress, 1, 1);
    }
}
