using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The NPC dialogue. In list mode it lists every living NPC family by family, and a click on a row
/// shows that NPC beside the list; otherwise it shows the one NPC given: name, family, stats,
/// professions and look.
/// </summary>
public class UINPCDetail : MonoBehaviour, IUIDialogue
{
    public Button closeButton;

    //List of NPCs
    public GameObject listPanel;
    public Transform listContent;
    public GameObject listItemPrefab;

    //One NPC
    public GameObject detailPanel;
    public Text nameText;
    public Text familyText;
    public Text infoText;
    public Text statsText;
    public Transform professionsContent;
    public GameObject professionItemPrefab;

    //Look
    public Image bodyImage;
    public Image clothesImage;
    public Image hairImage;
    public Image beardImage;
    public Image headImage;
    public Image headMaskImage;

    private List<GameObject> professionItems = new List<GameObject>();

    /// <summary>
    /// npc is not read in list mode.
    /// </summary>
    public void Open(bool listMode, NPC npc)
    {
        closeButton.onClick.AddListener(() => UIManager.instance.CloseUIDialogue(this));

        listPanel.SetActive(listMode);
        if (listMode)
        {
            detailPanel.SetActive(false);
            LoadList();
        }
        else
        {
            ShowNPC(npc);
        }
    }

    /// <summary>
    /// The object is destroyed, so the listeners added in Open go with it.
    /// </summary>
    public bool Close()
    {
        Destroy(gameObject);
        return true;
    }

    /// <summary>
    /// Living NPCs all belong to a family, so the families' members are the living NPCs.
    /// </summary>
    private void LoadList()
    {
        foreach (NPCFamily family in NPCManager.instance.NPCFamilyDatabase.Values)
        {
            foreach (NPC member in family.familyMembers)
            {
                GameObject listItem = Instantiate(listItemPrefab, listContent);
                listItem.GetComponentInChildren<Text>().text = GetFullName(member);
                listItem.GetComponent<Button>().onClick.AddListener(() => ShowNPC(member));
                listItem.SetActive(true);
            }
        }
    }

    private void ShowNPC(NPC npc)
    {
        LocalizationManager localization = LocalizationManager.instance;

        detailPanel.SetActive(true);

        nameText.text = GetFullName(npc);
        familyText.text = localization.GetUIText("FamilyHeadLabel") + " " + GetFullName(npc.family.familyHead);

        infoText.text = localization.GetUIText("AgeLabel") + " " + npc.age
            + "\n" + localization.GetDisplayName(npc.gender)
            + "\n" + localization.GetDisplayName(npc.socialType)
            + "\n" + localization.GetDisplayName(npc.personalityType);

        statsText.text = localization.GetUIText("StrengthLabel") + " " + npc.STR + "/" + NPC_GLOBALS.MAX_ABILITY_POINTS
            + "\n" + localization.GetUIText("IntelligenceLabel") + " " + npc.INT + "/" + NPC_GLOBALS.MAX_ABILITY_POINTS
            + "\n" + localization.GetUIText("CharismaLabel") + " " + npc.CHAR + "/" + NPC_GLOBALS.MAX_ABILITY_POINTS
            + "\n" + localization.GetUIText("MoodLabel") + " " + npc.MOOD;

        // Rows of the NPC shown before are replaced.
        foreach (GameObject item in professionItems)
        {
            Destroy(item);
        }
        professionItems.Clear();

        foreach (NPCProfession profession in npc.professions.Values)
        {
            BuildItemHoverTableItem item = Instantiate(professionItemPrefab, professionsContent).GetComponent<BuildItemHoverTableItem>();
            item.SetListItem(profession.icon, localization.GetDisplayName(profession.name) + " " + localization.GetUIText("ProfessionLevelLabel") + " " + profession.lvl);
            professionItems.Add(item.gameObject);
        }

        // A layer the NPC does not have is hidden.
        bodyImage.gameObject.SetActive(npc.GetBodySpriteAsImage(bodyImage));
        clothesImage.gameObject.SetActive(npc.GetClothesSpriteAsImage(clothesImage));
        hairImage.gameObject.SetActive(npc.GetHairSpriteAsImage(hairImage));
        beardImage.gameObject.SetActive(npc.GetBeardSpriteAsImage(beardImage));
        bool headShown = npc.GetHeadSpriteAsImage(headImage, headMaskImage);
        headImage.gameObject.SetActive(headShown);
        headMaskImage.gameObject.SetActive(headShown);
    }

    private string GetFullName(NPC npc)
    {
        return npc.firstName + " " + npc.lineage.lineageName;
    }
}
