/*
 * Reports a toggle's on and off changes to a game menu panel and lets callers lock or unlock the
 * toggle, recoloring its on-state image to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenuPanelToggle : MonoBehaviour
{
    public GameMenuPanel gameMenuPanel;
    public Toggle gameMenuPanelToggle; 
    public Image onStateImage; 
    public bool inToggleGroup; 

    private void Awake() {
        // Without the group flag no listener is added, so the panel never hears about this toggle.
        if(inToggleGroup) 
            gameMenuPanelToggle.onValueChanged.AddListener(OnValueChanged);
    }

    public void DisableInteractivity() {
        this.gameMenuPanelToggle.interactable = false; 
        // The image takes the toggle's ColorBlock disabled color here and its normal color on
        // re-enable.
        this.onStateImage.color = this.gameMenuPanelToggle.colors.disabledColor;
    }

    public void EnableInteractivity() {
        this.gameMenuPanelToggle.interactable = true;
        this.onStateImage.color = this.gameMenuPanelToggle.colors.normalColor; 
    }

    private void OnValueChanged(bool value) {
        if(value) {
            gameMenuPanel.ToggleActivated(gameMenuPanelToggle); 
        }
        else {
            gameMenuPanel.ToggleDeactivated(gameMenuPanelToggle); 
        }
    }
}
