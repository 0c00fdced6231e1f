using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game menu bar. Its grouped toggles report here, so it knows the one toggle that is open
/// (a popup such as the build menu) and can close it on Escape or when the bar hides.
/// </summary>
public class GameMenuPanel : MonoBehaviour
{
    private Toggle activeToggle = null;

    /// <summary>
    /// Hiding first closes the open toggle, so a toggle that opened a dialogue (the NPC list) is
    /// off again when the bar comes back.
    /// </summary>
    public void SetState(GameMenuState state)
    {
        if (state == GameMenuState.hidden)
        {
            CloseActiveToggle();
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns false when no toggle is open, so Escape can fall through to other uses.
    /// </summary>
    public bool CloseActiveToggle()
    {
        if (activeToggle == null)
            return false;

        // Switching it off reports back through ToggleDeactivated, which forgets it.
        activeToggle.isOn = false;
        return true;
    }

    /// <summary>
    /// Only one toggle stays open: the previous one is switched off.
    /// </summary>
    public void ToggleActivated(Toggle toggle)
    {
        if (activeToggle != null && activeToggle != toggle)
            activeToggle.isOn = false;

        activeToggle = toggle;
    }

    public void ToggleDeactivated(Toggle toggle)
    {
        if (activeToggle == toggle)
            activeToggle = null;
    }
}
