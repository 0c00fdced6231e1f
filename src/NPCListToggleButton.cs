/*
 * Turning the toggle on opens an NPC detail dialogue through the UI manager; turning it off does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI; 


public class NPCListToggleButton : MonoBehaviour
{
    public Toggle NPCListToggle; 

    private void Awake()
    {
        NPCListToggle.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(bool val)
    {
        if(val)
        {
            UIManager.instance.InstnatiateUIDialogue(UIDialogueName.NPCDetail).GetComponent<UINPCDetail>().Open(true, null);
        }
    }
}
