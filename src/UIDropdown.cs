using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes a dropdown list with its toggle: the list unfolds downward (its height scale
/// grows from 0 to 1) over animationTime seconds and folds back, then hides.
/// </summary>
public class UIDropdown : MonoBehaviour
{
    public Toggle dropdownToggle;
    public RectTransform dropdownList;
    private float animationTime = 0.15f;

    private DropdownState state = DropdownState.closed;
    private DropdownAnimation currentAnimation = DropdownAnimation.None;
    private float timer;
    private bool initialized = false;

    /// <summary>
    /// Called on every content load: the toggle listener is added only the first time, and the
    /// list is put at once into the toggle's current state.
    /// </summary>
    public void Initialize()
    {
        if (!initialized)
        {
            dropdownToggle.onValueChanged.AddListener(OnToggleValueChanged);
            initialized = true;
        }

        currentAnimation = DropdownAnimation.None;
        timer = 0;
        if (dropdownToggle.isOn)
        {
            state = DropdownState.open;
            SetListScale(1);
            dropdownList.gameObject.SetActive(true);
        }
        else
        {
            state = DropdownState.closed;
            SetListScale(0);
            dropdownList.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A change during an animation turns it around from where it is.
    /// </summary>
    private void OnToggleValueChanged(bool isOn)
    {
        if (isOn && state == DropdownState.closed)
        {
            state = DropdownState.open;
            currentAnimation = DropdownAnimation.ClosedToOpen;
            timer = timer > 0 ? animationTime - timer : 0;
            dropdownList.gameObject.SetActive(true);
        }
        else if (!isOn && state == DropdownState.open)
        {
            state = DropdownState.closed;
            currentAnimation = DropdownAnimation.OpenToClosed;
            timer = timer > 0 ? animationTime - timer : 0;
        }
    }

    /// <summary>
    /// Real time, so the list also moves while the game is paused.
    /// </summary>
    void Update()
    {
        if (currentAnimation == DropdownAnimation.None)
            return;

        timer += Time.deltaTime;
        float progress = Mathf.Clamp(timer / animationTime, 0f, 1f);

        if (currentAnimation == DropdownAnimation.ClosedToOpen)
            SetListScale(progress);
        else
            SetListScale(1 - progress);

        if (progress >= 1)
        {
            if (currentAnimation == DropdownAnimation.OpenToClosed)
                dropdownList.gameObject.SetActive(false);
            currentAnimation = DropdownAnimation.None;
            timer = 0;
        }
    }

    private void SetListScale(float scale)
    {
        dropdownList.localScale = new Vector3(1, scale, 1);
    }
}
