using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One NPC row of the owner dropdown (also its header and the owned item): the NPC's name and
/// level in the profession the zone requires, with that profession's icon.
/// </summary>
public class DropdownItemNPC : MonoBehaviour, IDropdownItem
{
    public Text nameText;
    public Image professionIcon;
    public Text professionLevelText;
    public GameObject highlight;
    public Button itemButton;

    public bool selectable;

    /// <summary>
    /// An NPC without the profession shows level 0; the icon then comes from a fresh profession
    /// entry, as the NPC has none.
    /// </summary>
    public void SetNPC(NPC npc, NPCProfessionName professionName)
    {
        NPCProfession profession;
        if (!npc.professions.TryGetValue(professionName, out profession))
            profession = NPCManager.instance.CreateNPCProfession(professionName, 0);

        nameText.text = npc.firstName + " " + npc.lineage.lineageName;
        professionIcon.sprite = profession.icon;
        professionLevelText.text = LocalizationManager.instance.GetUIText("ProfessionLevelLabel") + " " + profession.lvl;
    }

    /// <summary>
    /// Called once the row is filled: only selectable rows take clicks, and every row starts
    /// unhighlighted.
    /// </summary>
    public void Setup()
    {
        itemButton.interactable = selectable;
        HighlightItemOff();
    }

    public void HighlightItemOn()
    {
        highlight.SetActive(true);
    }

    public void HighlightItemOff()
    {
        highlight.SetActive(false);
    }
}
