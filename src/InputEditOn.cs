/*
 * Locks camera movement while the input field is selected and unlocks it once editing ends.
 */
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.EventSystems; 

public class InputEditOn : MonoBehaviour, ISelectHandler
{
    public InputField inputField; 
    private CameraManager cameraManager;

    private void Awake()
    {
        // Camera.main must carry a CameraManager when Awake runs, or the later selection and
        // end-edit calls hit a null reference.
        cameraManager = Camera.main.GetComponent<CameraManager>();
        inputField.onEndEdit.AddListener(FinishedEditing);
    }

    public void OnSelect(BaseEventData data)
    {
        cameraManager.allowMovement = false; 
    }

    public void FinishedEditing(string val)
    {
        cameraManager.allowMovement = true; 
    }

    private void Update()
    {
    }
}
