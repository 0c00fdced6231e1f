/*
 * Spawns UI dialogues from prefabs and keeps them in a stack, plus a single context menu tracked
 * on its own. InstnatiateUIDialogue pushes a new dialogue and hides the game menu when the stack
 * was empty. CloseTopUI and CloseUIDialogue remove a dialogue only if its own Close returns true,
 * and show the game menu again once the stack is empty. The context menu has a click overlay that
 * closes it. CloseTopUI falls back to the context menu, or else the game menu, only when no
 * dialogue is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance; any later duplicate destroys its own GameObject.
    /// </summary>
    public static UIManager instance = null;

    //UI Panels
    public Transform openedDialoguesTransform;
    public GameObject UIZoneTenurePrefab;
    public GameObject UINPCDetailPrefab;
    public GameObject UIConfirmZoneChangePrefab;
    public GameObject UIZoneUnsavedErrorPrefab;
    public GameObject UIInventoryDetailPrefab;

    public GameObject UIZoneContextMenuPrefab;
    public GameObject UIConfirmOwnershipCancelPrefab;

    public GameMenuPanel gameMenuPanel;

    public Button contextMenuOverlay;

    /// <summary>
    /// Newest dialogue is last; CloseTopUI treats the last entry as the topmost one.
    /// </summary>
    List<IUIDialogue> openedUIDialogues;

    /// <summary>
    /// Kept outside openedUIDialogues, so opening or closing it never changes the game menu state.
    /// </summary>
    IUIDialogue activeContextMenu = null;

    public GameObject InstnatiateUIDialogue(UIDialogueName uiDialogueName)
    {
        GameObject createdUIDialogue = null;
        // Checked before the new dialogue is added, so the menu is hidden only when the first
        // dialogue opens.
        if(openedUIDialogues.Count == 0)
            gameMenuPanel.SetState(GameMenuState.hidden); // hide game main menu 

        
        switch(uiDialogueName)
        {
            case UIDialogueName.ZoneTenure:
                createdUIDialogue = Instantiate(UIZoneTenurePrefab, openedDialoguesTransform);
                break;
            case UIDialogueName.NPCDetail:
                createdUIDialogue = Instantiate(UINPCDetailPrefab, openedDialoguesTransform);
                break;

            case UIDialogueName.ConfirmZoneChange:
                createdUIDialogue = Instantiate(UIConfirmZoneChangePrefab, openedDialoguesTransform);
                break;
            case UIDialogueName.ZoneUnsavedError:
                createdUIDialogue = Instantiate(UIZoneUnsavedErrorPrefab, openedDialoguesTransform);
                break;

            case UIDialogueName.InventoryDetail:
                createdUIDialogue = Instantiate(UIInventoryDetailPrefab, openedDialoguesTransform);
                break;
            case UIDialogueName.ConfirmOwnershipCancel:
                createdUIDialogue = Instantiate(UIConfirmOwnershipCancelPrefab, openedDialoguesTransform);
                break;
        }

        createdUIDialogue.SetActive(true);
        // The prefab root needs both a component implementing IUIDialogue and a Canvas; the
        // sorting step below reads the previous dialogue's Canvas through that component.
        IUIDialogue createdIUIDialogue = createdUIDialogue.GetComponent<IUIDialogue>();
        Canvas canvas = createdUIDialogue.GetComponent<Canvas>();

        
        // bring to front
        openedUIDialogues.Add(createdIUIDialogue);
        // One above the dialogue it opens over, so the newest draws above every open one even
        // after a lower one was closed; the first gets order 1.
        canvas.sortingOrder = openedUIDialogues.Count == 1 ? 1 : ((Component)openedUIDialogues[openedUIDialogues.Count - 2]).GetComponent<Canvas>().sortingOrder + 1;
                
        return createdUIDialogue;
    }
    public GameObject InstantiateContextMenu(UIContextMenuName uiDialogueName)
    {
        // Only one context menu is tracked, so an open one is closed before the new one is made.
        if(activeContextMenu != null)
            CloseUIContextMenu();

        GameObject createdUIDialogue = null;
        switch(uiDialogueName)
        {
            case UIContextMenuName.Zone:
                createdUIDialogue = Instantiate(UIZoneContextMenuPrefab, openedDialoguesTransform);
                break;
        }

        createdUIDialogue.SetActive(true);
        activeContextMenu = createdUIDialogue.GetComponent<IUIDialogue>();
        // The overlay catches clicks outside the menu; Awake wires its onClick to
        // CloseUIContextMenu.
        contextMenuOverlay.gameObject.SetActive(true);
        return createdUIDialogue;
    }

    /// <summary>
    /// Returns true when Escape was handled: an open dialogue (even one that refuses to close) or
    /// the context menu; otherwise whatever CloseActiveToggle reports.
    /// </summary>
    public bool CloseTopUI()
    {
        if(openedUIDialogues.Count == 0)
        {
            if(activeContextMenu != null)
            {
                CloseUIContextMenu();
                return true;
            }
            else
            {
                return gameMenuPanel.CloseActiveToggle();
            }
        }
        else
        {
            // check if this UI should really be closed with "Escape" key
            if(openedUIDialogues[openedUIDialogues.Count-1].Close())
            {
                // Removed only when Close agreed; a dialogue that refuses stays on top, yet the
                // key still counts as handled.
                openedUIDialogues.RemoveAt(openedUIDialogues.Count-1);
                
                if(openedUIDialogues.Count == 0)
                    gameMenuPanel.SetState(GameMenuState.visible); // show game main menu 
            }
            return true;
        }
    }
    /// <summary>
    /// Closes a dialogue at any depth, not only the top; returns false if it is not in the stack or
    /// its Close refuses. Sorting orders of the remaining dialogues are not changed.
    /// </summary>
    public bool CloseUIDialogue(IUIDialogue ui)
    {
        if(openedUIDialogues.Contains(ui))
        {
            for(int i=0; i<openedUIDialogues.Count; i++)
            {
                if(openedUIDialogues[i] == ui)
                {
                    if(openedUIDialogues[i].Close())
                    {
                        openedUIDialogues.RemoveAt(i);
                        
                        if(openedUIDialogues.Count == 0)
                            gameMenuPanel.SetState(GameMenuState.visible); // show game main menu 

                        return true;
                    }
                    return false;
                }
            }
        }

        return false;
    }

    public void CloseUIContextMenu()
    {
        if(activeContextMenu == null)
            return;

        // The actual Close is deferred by the coroutine, while the field and overlay are cleared
        // now, so a new menu can be opened in the same frame.
        StartCoroutine(DelayedContextMenuClose(activeContextMenu));
        activeContextMenu = null;
        contextMenuOverlay.gameObject.SetActive(false);

        // Closing the context menu also drops the player's current zone selection.
        if(PlayerManager.instance.zoneSelection != null)
            PlayerManager.instance.zoneSelection = null;
    }
    IEnumerator DelayedContextMenuClose(IUIDialogue contextMenu)
    {
        yield return 0; // delay closing menu for 1 frame so that other click events can trigger first
        contextMenu.Close();
    }

    void Awake()
    {
        if(instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        // The list only exists from here on, so no dialogue may be opened or closed before Awake
        // has run.
        openedUIDialogues = new List<IUIDialogue>();
        contextMenuOverlay.onClick.AddListener(CloseUIContextMenu);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
