/*
 * Builds and drives the owner picker of the zone tenure scroll: one item per NPC family, each
 * showing that family's head, taken from NPCManager's family database. The list items and the
 * family heads sit in two parallel lists, and selectedID indexes both. A selection change moves
 * the highlight, updates the preview item and sets the scroll's selectedNPCOwner. LoadContent must
 * run first, since it creates both lists that SetSelection and OnButtonClick index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DropdownZoneOwner : MonoBehaviour
{
    public DropdownItemNPC dropdownItemNPC;
    public Button ownerDetailButton;
    public UIZoneTenure scrollDialogueContent;

    public UIDropdown UIDropdownScript;
    public GameObject dropdownItem;
    public RectTransform contentRectTransform;
    public Toggle dropdownToggle;

    private List<DropdownItemNPC> items;
    private List<NPC> dropdownContent;
    private int selectedID;



    /// <summary>
    /// Rebuilding destroys the item objects of any earlier load, so reloading the scroll does not
    /// stack duplicates. The family head at index i of dropdownContent belongs to items[i], and i
    /// is also the id that item's button passes back.
    /// </summary>
    public void LoadContent()
    {
        UIDropdownScript.Initialize();
        if (items != null)
        {
            if (items.Count != 0)
            {
                foreach (DropdownItemNPC item in items)
                {
                    Destroy(item.gameObject);
                }
            }
        }

        items = new List<DropdownItemNPC>();
        dropdownContent = new List<NPC>();
        selectedID = 0;

        // Add items to list
        int itemID = 0;
        foreach (KeyValuePair<int, NPCFamily> family in NPCManager.instance.NPCFamilyDatabase)
        {
            // A per-iteration copy for the click closure; capturing itemID itself would give every
            // button the value it has after the loop, e.g. 3 with three families.
            int currentItemID = itemID;
            dropdownContent.Add(family.Value.familyHead);

            // Create dropdown items from content
            GameObject container = Instantiate(dropdownItem, contentRectTransform);

            // Add listener to item
            Button itemButton = container.GetComponent<Button>();
            DropdownItemNPC itemNPC = container.GetComponent<DropdownItemNPC>();
            itemButton.onClick.AddListener(() => OnButtonClick(itemNPC, currentItemID));

            // Put content in item
            itemNPC.SetNPC(family.Value.familyHead, scrollDialogueContent.proffesionName);
            itemNPC.selectable = true;
            itemNPC.Setup();

            items.Add(itemNPC);
            container.SetActive(true);
            itemID++;
        }
        SetSelection(dropdownContent[0]);
    }

    /// <summary>
    /// Matches by id rather than reference; LoadContent resets selectedID to the first item of the
    /// rebuilt list before it selects.
    /// </summary>
    public void SetSelection(NPC npc)
    {
        // When no family head has the given id, nothing changes: highlight, preview and owner stay
        // as they were.
        for(int i = 0; i < dropdownContent.Count; i++)
        {
            if(dropdownContent[i].id == npc.id)
            {
                items[selectedID].HighlightItemOff();
                selectedID = i;
                items[selectedID].HighlightItemOn();
                dropdownItemNPC.SetNPC(dropdownContent[selectedID], scrollDialogueContent.proffesionName);
                scrollDialogueContent.selectedNPCOwner = npc;
                ownerDetailButton.onClick.RemoveAllListeners();
                // Old listeners are removed so one click opens one detail dialogue. The lambda
                // reads selectedID when clicked, so it also follows picks made later through
                // OnButtonClick, which does not rebind this button.
                ownerDetailButton.onClick.AddListener(() =>
                {
                    UIManager.instance.InstnatiateUIDialogue(UIDialogueName.NPCDetail).GetComponent<UINPCDetail>().Open(false, dropdownContent[selectedID]);
                });
            }
                
        }
    }

    /// <summary>
    /// id is the list index captured in LoadContent. Clicking the item already selected skips the
    /// update but still closes the dropdown.
    /// </summary>
    public void OnButtonClick(DropdownItemNPC itemNPC, int id)
    {
        if (selectedID != id)
        {
            items[selectedID].HighlightItemOff();
            selectedID = id;
            items[selectedID].HighlightItemOn();
            dropdownItemNPC.SetNPC(dropdownContent[selectedID], scrollDialogueContent.proffesionName);
            scrollDialogueContent.selectedNPCOwner = dropdownContent[selectedID];
        }

        dropdownToggle.isOn = false;

    }
}
