/*
 * Edits how one zone is held: its owner, its tenure type with the matching rule panels, the
 * socage, stewardry and feefarm values, and the zone's display name. Open wires the controls, and
 * Load copies the zone into private pending fields. Every edit marks the scroll as changed and
 * unseals it, and nothing reaches the zone until the seal is confirmed in a confirmation dialogue.
 * While changed is set, closing or switching zones opens an unsaved-changes warning, whose answer
 * comes back through OnZoneUnsavedErrorDialogueResolved. Sealing a zone with no tenure grants it
 * to the chosen family, and CancelOwnership undoes that grant.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIZoneTenure : MonoBehaviour, IUIDialogue
{
    public UIScrollDialogue UIScrollDialogueScript;

    //OwnershipRules
    public GameObject ownershipRuleSC1;
    public GameObject ownershipRuleSC2;
    public GameObject ownershipRuleSC3;

    public GameObject ownershipRuleST1;
    public GameObject ownershipRuleST2;
    public GameObject ownershipRuleST3;

    public GameObject ownershipRuleFF1;
    public GameObject ownershipRuleFF2;
    public GameObject ownershipRuleFF3;

    public GameObject ownershipRuleFR1;


    public GameObject sealImage;

    public Button sealButton;
    public Button closeScrollButton;

    //Tenure Sliders
    public Scrollbar socageSlider;
    public Scrollbar stewardrySlider;
    public Scrollbar feefarmSlider;

    public SliderValueDisplay socageSliderValueDisplay;
    public SliderValueDisplay stewardrySliderValueDisplay;
    public SliderValueDisplay feefarmSliderValueDisplay;



    //Dropdown Elements
    public Toggle dropdownZoneOwnerToggle;
    public Button ownerCancelButton;
    public DropdownZoneOwner dropdownZoneOwner;

    public DropdownItemNPC ownershipOwnedItem;

    public Toggle dropdownZoneTenureTypeToggle;
    public DropdownZoneTenureType dropdownZoneTenureType;

    public InputField zoneTitleInput;

    public NPCProfessionName proffesionName;


    //Variables
    public NPC selectedNPCOwner;
    /// <summary>
    /// Pending values that hold the edits until a confirmed seal copies them onto contentZone.
    /// </summary>
    private int socagePercentage;
    private int stewardrySalary;
    private int feefarmFee;
    private string zoneName;
    private TenureType tenureType;
    private Zone contentZone;
    /// <summary>
    /// The zone waiting behind the unsaved warning; it is used only when ChangeZone raised that
    /// warning.
    /// </summary>
    private Zone nextZone;

    /// <summary>
    /// True after any edit since the last load or seal; Close and ChangeZone check it before
    /// letting go of the current zone.
    /// </summary>
    private bool changed = false;

    /// <summary>
    /// Set only when the warning was answered by discarding, so that the Close that follows goes
    /// through.
    /// </summary>
    private bool changesAborted = false;

    /// <summary>
    /// Tells the warning's answer whether to switch to nextZone or to close the scroll.
    /// </summary>
    private bool unsavedErrorBecauseOfZoneChange = false;

    /// <summary>
    /// The slider displays get the same bounds that the change handlers map onto. Load is
    /// subscribed to the reopening event because ChangeZone and the discard path only set
    /// contentZone and the reopen state, and leave the refilling of the fields to that event.
    /// </summary>
    public bool Open(Zone zone)
    {
        UIScrollDialogueScript.Render();
        this.gameObject.SetActive(true);

        UIScrollDialogueScript.onScrollDialogueReopening.AddListener(Load);

        // Add listener to socage slider
        socageSliderValueDisplay.minVal = Zone.minSocagePercentage;
        socageSliderValueDisplay.maxVal = Zone.maxSocagePercentage;
        socageSlider.onValueChanged.AddListener(delegate { OnSocageSliderValueChange(socageSlider.value); });

        // Add listener to stewardry slider
        stewardrySliderValueDisplay.minVal = Zone.minStewardrySalary ;
        stewardrySliderValueDisplay.maxVal = Zone.maxStewardrySalary;
        stewardrySlider.onValueChanged.AddListener(delegate { OnStewardrySliderValueChange(stewardrySlider.value); });

        // Add listener to feefarm slider
        feefarmSliderValueDisplay.minVal = Zone.minFeefarmFee;
        feefarmSliderValueDisplay.maxVal = Zone.maxFeefarmFee;
        feefarmSlider.onValueChanged.AddListener(delegate { OnFeefarmSliderValueChange(feefarmSlider.value); });

        //Add listener to Zone Name input
        zoneTitleInput.onEndEdit.AddListener(OnZoneNameChanged);

        // Add listener to close button
        closeScrollButton.onClick.AddListener(() => UIManager.instance.CloseUIDialogue(this));

        //Add listener to seal button
        sealButton.onClick.AddListener(() => OnSealButtonClick());

        ownerCancelButton.onClick.AddListener(() => OnCancelOwnershipButtonClick());

        //Load zone from param
        contentZone = zone;
        // contentZone must be set first, because Load logs an error and returns when it is null.
        Load();
        return true;
    }

    /// <summary>
    /// With pending edits that were not discarded, the method returns false and opens the unsaved
    /// warning. It clears the zone-change flag so that answering the warning closes the scroll
    /// instead of switching to nextZone. On the closing path, changesAborted is reset so the next
    /// close starts with a fresh check.
    /// </summary>
    public bool Close()
    {
        if (!changed || (changed && changesAborted))
        {
            dropdownZoneOwnerToggle.isOn = false;
            dropdownZoneTenureTypeToggle.isOn = false;
            changesAborted = false;
            UIScrollDialogueScript.SetState(UIScrollAnimationState.hidden);
            return true;
        }
        else
        {
            unsavedErrorBecauseOfZoneChange = false;
            UIManager.instance.InstnatiateUIDialogue(UIDialogueName.ZoneUnsavedError).GetComponent<UIZoneTenureUnsavedError>().Open(this);
            return false;
        }
    }

    /// <summary>
    /// With unsaved edits the zone is not switched here; contentZone keeps the old zone while the
    /// warning is shown, and the new one waits in nextZone until the edits are discarded.
    /// </summary>
    public void ChangeZone(Zone zone)
    {
        if (!changed)
        {
            contentZone = zone;
            UIScrollDialogueScript.SetState(UIScrollAnimationState.reopen);
        }
        else
        {
            unsavedErrorBecauseOfZoneChange = true;
            nextZone = zone;
            UIManager.instance.InstnatiateUIDialogue(UIDialogueName.ZoneUnsavedError).GetComponent<UIZoneTenureUnsavedError>().Open(this);
        }
    }

    /// <summary>
    /// Only opens the confirmation dialogue and passes it this scroll; ownership is not touched
    /// here.
    /// </summary>
    public void OnCancelOwnershipButtonClick()
    {
        //if Ownership, remove  goal and zone owned, show royal owned
        //Open window and manage communication
        UIManager.instance.InstnatiateUIDialogue(UIDialogueName.ConfirmOwnershipCancel).GetComponent<UIConfirmOwnershipCancel>().Open(this);

    }


    /// <summary>
    /// Nothing is written to the zone here; OnConfirmZoneChangeDialogueResolved does that when it
    /// receives true.
    /// </summary>
    public void OnSealButtonClick()
    {
        UIManager.instance.InstnatiateUIDialogue(UIDialogueName.ConfirmZoneChange).GetComponent<UIConfirmZoneChange>().Open(this);
    }

    /// <summary>
    /// Keeping the edits does nothing, so contentZone and changed stay as they were. Discarding
    /// after ChangeZone switches to the waiting zone. Discarding after Close sets changesAborted
    /// before the close request, so Close, which still sees changed, lets the dialogue hide.
    /// </summary>
    public void OnZoneUnsavedErrorDialogueResolved(bool changesAborted)
    {
        if (changesAborted)
        {
            if(unsavedErrorBecauseOfZoneChange)
            {
                contentZone = nextZone;
                UIScrollDialogueScript.SetState(UIScrollAnimationState.reopen);
            }
            else
            {
                dropdownZoneOwnerToggle.isOn = false;
                dropdownZoneTenureTypeToggle.isOn = false;
                this.changesAborted = true;

                // Close this UI dialogue
                UIManager.instance.CloseUIDialogue(this);
            }
                
        }
    }

    /// <summary>
    /// Only a positive answer writes anything. An unowned zone is first granted to the selected
    /// owner's family. Then every confirmed seal stores the tenure type and name and keeps only the
    /// value that belongs to that type. For example, stewardry with a pending salary of 40 stores
    /// socage 0, salary 40 and fee 0, whatever the other sliders hold.
    /// </summary>
    public void OnConfirmZoneChangeDialogueResolved(bool changesConfirmed)
    {
        if(changesConfirmed)
        {
            //Add goal and Zone to owner
            //show owner now, hide owner royal
            //load new zones
            if (contentZone.tenure == null)
            {
                contentZone.tenure = new ZoneTenure();
                contentZone.owned = true;
                // Switches the owner area from the picker to the fixed owner item with its cancel
                // button, as Load does for owned zones.
                ownershipOwnedItem.gameObject.SetActive(true);
                dropdownZoneOwnerToggle.gameObject.SetActive(false);
                ownerCancelButton.gameObject.SetActive(true);

                contentZone.tenure.owner = selectedNPCOwner;
                ownershipOwnedItem.SetNPC(selectedNPCOwner, proffesionName);

                selectedNPCOwner.family.ownedZones.Add(contentZone);

                //Add structure activities to all family members
                foreach (var structure in contentZone.structures)
                {
                    foreach(var structureItem in structure.Value)
                    {
                        foreach (NPC familyMember in selectedNPCOwner.family.familyMembers)
                        {
                            foreach(var activity in structureItem.structureBehavior.GetStructureActivities())
                            {
                                familyMember.AddActivity(activity);
                            }
                        }
                    }
                }

                //Add zone goals to all family members
                foreach (NPC familyMember in selectedNPCOwner.family.familyMembers)
                {
                    foreach(var goal in contentZone.zoneBehavior.GetZoneGoals())
                    {
                        familyMember.AddGoal(goal);
                    }

                    // Once per family member, whatever the number of zone goals; CancelOwnership
                    // takes each back once.
                    if(contentZone.zoneType.zoneName == ZoneName.MiningField)
                        familyMember.AddActivity(NPCActivityName.MineMountain);

                    if(contentZone.zoneType.zoneName == ZoneName.RoyalForest)
                        familyMember.AddActivity(NPCActivityName.CutTree);
                }

            }

            contentZone.tenure.type = tenureType;
            contentZone.zoneRPName = zoneName;

            switch(tenureType)
            {
                case TenureType.socage:
                    contentZone.tenure.socagePercentage = socagePercentage;
                    contentZone.tenure.stewardrySalary = 0;
                    contentZone.tenure.feefarmFee = 0;
                    break;
                case TenureType.stewardry:
                    contentZone.tenure.socagePercentage = 0;
                    contentZone.tenure.stewardrySalary = stewardrySalary;
                    contentZone.tenure.feefarmFee = 0;
                    break;
                case TenureType.feefarm:
                    contentZone.tenure.socagePercentage = 0;
                    contentZone.tenure.stewardrySalary = 0;
                    contentZone.tenure.feefarmFee = feefarmFee;
                    break;
                case TenureType.frankalmoinage:
                    contentZone.tenure.socagePercentage = 0;
                    contentZone.tenure.stewardrySalary = 0;
                    contentZone.tenure.feefarmFee = 0;
                    break;
            }
            // Clearing changed here lets Close and ChangeZone proceed without the warning.
            ToggleSealDisplay(true);
        }
    }

    /// <summary>
    /// Reverses the grant made on sealing: structure activities, zone goals and the zone-type
    /// activity are removed from each family member, and the zone leaves the family's owned list.
    /// It assumes the zone has a tenure. Afterwards the seal button and owner picker show again, so
    /// a new owner can be sealed.
    /// </summary>
    public void CancelOwnership()
    {
        //Remove structure activities to all family members
        foreach (var structure in contentZone.structures)
        {
            foreach (var structureItem in structure.Value)
            {
                foreach (NPC familyMember in contentZone.tenure.owner.family.familyMembers)
                {
                    foreach (var activity in structureItem.structureBehavior.GetStructureActivities())
                    {
                        familyMember.RemoveActivity(activity);
                    }
                }
            }
        }

        //Remove zone goals to all family members
        foreach (NPC familyMember in contentZone.tenure.owner.family.familyMembers)
        {
            foreach (var goal in contentZone.zoneBehavior.GetZoneGoals())
            {
                familyMember.RemoveGoal(goal);
            }

            // Once each, as granting added them.
            if (contentZone.zoneType.zoneName == ZoneName.MiningField)
                familyMember.RemoveActivity(NPCActivityName.MineMountain);

            if (contentZone.zoneType.zoneName == ZoneName.RoyalForest)
                familyMember.RemoveActivity(NPCActivityName.CutTree);
        }

        //change UI display
        contentZone.tenure.owner.family.ownedZones.Remove(contentZone);
        // Cleared only after every removal, because the loops above reach the family through
        // tenure.owner.
        contentZone.tenure = null;
        contentZone.owned = false ;
        ownershipOwnedItem.gameObject.SetActive(false);
        ownerCancelButton.gameObject.SetActive(false);
        dropdownZoneOwnerToggle.gameObject.SetActive(true);
        sealImage.SetActive(false);
        sealButton.gameObject.SetActive(true);

    }

    /// <summary>
    /// true means the zone matches the scroll: it shows as sealed and changed is cleared. false
    /// means edits are pending: the seal button returns and changed is set. Every edit handler
    /// calls it with false.
    /// </summary>
    private void ToggleSealDisplay(bool val)
    {
        if (val)
        {
            changed = false;
            sealImage.SetActive(true);
            sealButton.gameObject.SetActive(false);
        }
        else
        {
            changed = true;
            sealImage.SetActive(false);
            sealButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Any finished edit unseals the scroll, even one that leaves the text unchanged, because
    /// nothing compares it with zoneName.
    /// </summary>
    public void OnZoneNameChanged(string val)
    {
        ToggleSealDisplay(false);
        zoneName = val;
    }

    public void OnSocageSliderValueChange(float val)
    {
        ToggleSealDisplay(false);
        // The slider value 0..1 maps onto min..max; e.g. range 10..50 at 0.5 gives
        // 10 + (50-10)*0.5 = 30. The cast truncates.
        socagePercentage = Zone.minSocagePercentage + (int)((Zone.maxSocagePercentage - Zone.minSocagePercentage) * val);
    }

    public void OnFeefarmSliderValueChange(float val)
    {
        ToggleSealDisplay(false);
        // Uses the same mapping as socage. The fee reaches the zone only when the scroll is sealed
        // with feefarm selected; other types store zero.
        feefarmFee = Zone.minFeefarmFee + (int)((Zone.maxFeefarmFee - Zone.minFeefarmFee) * val);
    }

    public void OnStewardrySliderValueChange(float val)
    {
        ToggleSealDisplay(false);
        // Likewise, the salary is stored only for a stewardry seal.
        stewardrySalary = Zone.minStewardrySalary + (int)((Zone.maxStewardrySalary - Zone.minStewardrySalary) * val);
    }

    /// <summary>
    /// Each rule group is shown while its tenure type is selected; Load and SetTenureType leave
    /// exactly one group visible.
    /// </summary>
    private void ToggleRuleSC(bool state)
    {
        ownershipRuleSC1.SetActive(state);
        ownershipRuleSC2.SetActive(state);
        ownershipRuleSC3.SetActive(state);
    }

    private void ToggleRuleST(bool state)
    {
        ownershipRuleST1.SetActive(state);
        ownershipRuleST2.SetActive(state);
        ownershipRuleST3.SetActive(state);
    }

    private void ToggleRuleFF(bool state)
    {
        ownershipRuleFF1.SetActive(state);
        ownershipRuleFF2.SetActive(state);
        ownershipRuleFF3.SetActive(state);
    }

    private void ToggleRuleFR(bool state)
    {
        ownershipRuleFR1.SetActive(state);

    }

    /// <summary>
    /// type is the dropdown index, 0 socage, 1 stewardry, 2 feefarm and 3 frankalmoinage, the same
    /// order Load passes to SetSelection. A type equal to the current tenureType's integer value is
    /// ignored, so re-picking it does not unseal the scroll.
    /// </summary>
    public void SetTenureType(int type)
    {
        if (type != (int)tenureType)
        {
            ToggleSealDisplay(false);
            switch (type)
            {
                case 0:
                    tenureType = TenureType.socage;
                    ToggleRuleSC(true);
                    ToggleRuleST(false);
                    ToggleRuleFF(false);
                    ToggleRuleFR(false);
                    break;
                case 1:
                    tenureType = TenureType.stewardry;
                    ToggleRuleSC(false);
                    ToggleRuleST(true);
                    ToggleRuleFF(false);
                    ToggleRuleFR(false);
                    break;
                case 2:
                    tenureType = TenureType.feefarm;
                    ToggleRuleSC(false);
                    ToggleRuleST(false);
                    ToggleRuleFF(true);
                    ToggleRuleFR(false);
                    break;
                case 3:
                    tenureType = TenureType.frankalmoinage;
                    ToggleRuleSC(false);
                    ToggleRuleST(false);
                    ToggleRuleFF(false);
                    ToggleRuleFR(true);
                    break;
            }

        }
    }

    /// <summary>
    /// changed is cleared first, so a reload after a discard starts clean. An owned zone fills the
    /// pending fields from its tenure and shows the sealed state with the owner item. An unowned
    /// zone defaults to socage with each value at its minimum and shows the owner picker. Both
    /// paths rebuild the owner list.
    /// </summary>
    public void Load()
    {
        changed = false;

        if (contentZone == null)
        {
            Debug.LogError("Zone Scroll content has been triggered without zone selected");
            return;
        }

        // The zone type's first required profession is the one shown beside NPCs in the owner list
        // and the owned item.
        proffesionName = contentZone.zoneType.requiredProfessions[0];

        if(contentZone.tenure != null)
        {
            tenureType = contentZone.tenure.type;
            socagePercentage = contentZone.tenure.socagePercentage;
            stewardrySalary = contentZone.tenure.stewardrySalary;
            feefarmFee = contentZone.tenure.feefarmFee;
            sealButton.gameObject.SetActive(false);
            sealImage.SetActive(true);
            dropdownZoneOwner.LoadContent();
            ownershipOwnedItem.gameObject.SetActive(true);
            ownerCancelButton.gameObject.SetActive(true);
            dropdownZoneOwnerToggle.gameObject.SetActive(false);
            ownershipOwnedItem.SetNPC(contentZone.tenure.owner, proffesionName);

        }
        else
        {
            tenureType = TenureType.socage;
            socagePercentage = Zone.minSocagePercentage;
            stewardrySalary = Zone.minStewardrySalary;
            feefarmFee = Zone.minFeefarmFee;
            sealButton.gameObject.SetActive(true);
            sealImage.SetActive(false);
            dropdownZoneOwner.LoadContent();
            ownershipOwnedItem.gameObject.SetActive(false);
            ownerCancelButton.gameObject.SetActive(false);
            dropdownZoneOwnerToggle.gameObject.SetActive(true);
        }

        dropdownZoneTenureType.LoadContent();
        zoneName = contentZone.zoneRPName;
        zoneTitleInput.text = zoneName;

        // All groups are turned off first, and the switch then turns on only the group of the
        // loaded type.
        ToggleRuleSC(false);
        ToggleRuleST(false);
        ToggleRuleFF(false);
        ToggleRuleFR(false);

        switch (tenureType)
        {
            case TenureType.socage:
                dropdownZoneTenureType.SetSelection(0);
                ToggleRuleSC(true);             
                break;
            case TenureType.stewardry:
                dropdownZoneTenureType.SetSelection(1);
                ToggleRuleST(true);

                break;
            case TenureType.feefarm:
                dropdownZoneTenureType.SetSelection(2);
                ToggleRuleFF(true);
                break;
            case TenureType.frankalmoinage:
                dropdownZoneTenureType.SetSelection(3);
                ToggleRuleFR(true);
                break;
        }

        // Setting the displays does not fire the slider listeners, so the scroll is not marked as
        // changed right after load.
        socageSliderValueDisplay.SetValue(socagePercentage);
        stewardrySliderValueDisplay.SetValue(stewardrySalary);
        feefarmSliderValueDisplay.SetValue(feefarmFee);

    }
}
