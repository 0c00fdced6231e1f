/*
 * Plays the button-click sound when the Toggle on this GameObject turns on.
 */
using UnityEngine;
using UnityEngine.UI; 

public class PlayClickOnToggle : MonoBehaviour
{
    private void Awake() {
        GetComponent<Toggle>().onValueChanged.AddListener(ToggleClicked); 
    }

    public void ToggleClicked(bool val) {
        // Off events are ignored, so a switch inside a toggle group sounds once rather than twice.
        if(val)
            SoundManager.instance.PlaySFX(SFXName.ButtonClick);
    }
}
