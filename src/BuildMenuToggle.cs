/*
 * Mirrors the toggle's on state onto the build menu scroll view's active flag, on each change
 * only.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildMenuToggle : MonoBehaviour
{
    public Toggle buildMenuToggle; 
    public GameObject buildMenuScrollview; 


    private void Awake() {
        buildMenuToggle.onValueChanged.AddListener(buildMenuScrollview.SetActive);
    }
}
