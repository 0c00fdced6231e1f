/*
 * Plays the button-click sound on every click of the Button on this GameObject.
 */
using UnityEngine;
using UnityEngine.UI; 

public class PlayClickOnButtonClick : MonoBehaviour
{
    private void Awake() {
        GetComponent<Button>().onClick.AddListener(ButtonClicked); 
    }

    public void ButtonClicked() {
        SoundManager.instance.PlaySFX(SFXName.ButtonClick);
    }
}
