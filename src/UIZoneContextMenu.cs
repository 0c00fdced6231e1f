/*
 * Fills a zone's context menu with the zone's name and required structures, then wires its
 * buttons. They can open the zone's tenure dialogue, open the owner's detail dialogue, or close
 * the menu. Close destroys the menu object. Each Open call adds listeners without removing earlier
 * ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIZoneContextMenu : MonoBehaviour, IUIDialogue {
    public UIContextMenu UIContextMenuScript;
    
    public Button contextMenuCloseButton;
    public Button zoneDetailButton;
    public Button ownerDetailButton;

    public BuildItemHoverTable structuresRequiredTable;
    
    public Text zoneTitle;

    public bool Open(Zone contentZone, Vector3 worldPosition) {
        SoundManager.instance.PlaySFX(SFXName.ButtonClick);
        UIContextMenuScript.Initialize(worldPosition);
        structuresRequiredTable.SetTableContent(contentZone.zoneType.GetRequiredStructures(), LocalizationManager.instance.GetUIText("RequiresLabel"));
        // Listeners run in the order they were added, so the tenure dialogue opens before
        // UIManager closes this context menu.
        zoneDetailButton.onClick.AddListener(() => UIManager.instance.InstnatiateUIDialogue(UIDialogueName.ZoneTenure).GetComponent<UIZoneTenure>().Open(contentZone));
        zoneDetailButton.onClick.AddListener(UIManager.instance.CloseUIContextMenu);

        contextMenuCloseButton.onClick.AddListener(UIManager.instance.CloseUIContextMenu);

        zoneTitle.text = contentZone.zoneRPName;

        // The owner button is shown and wired only for owned zones, since its listener reads
        // contentZone.tenure.owner.
        if (contentZone.owned) {
            ownerDetailButton.gameObject.SetActive(true);
            ownerDetailButton.onClick.AddListener(() => UIManager.instance.InstnatiateUIDialogue(UIDialogueName.NPCDetail).GetComponent<UINPCDetail>().Open(false, contentZone.tenure.owner));
        }
        else {
            ownerDetailButton.gameObject.SetActive(false);
        }
        return true;
    }
    public bool Close() {
        Destroy(gameObject);
        return true;
    }
}
