using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tenure type picker of the tenure scroll: one item per TenureType, in enum order, so an item's
/// index is the number UIZoneTenure.SetTenureType takes.
/// </summary>
public class DropdownZoneTenureType : MonoBehaviour
{
    public Text selectionText;
    public UIZoneTenure scrollDialogueContent;

    public UIDropdown UIDropdownScript;
    public GameObject dropdownItem;
    public RectTransform contentRectTransform;
    public Toggle dropdownToggle;

    private List<GameObject> items;
    private List<TenureType> dropdownContent;

    /// <summary>
    /// Rebuilds the items each call, destroying the previous ones first, so the names follow the
    /// current language.
    /// </summary>
    public void LoadContent()
    {
        UIDropdownScript.Initialize();
        if (items != null)
        {
            foreach (GameObject item in items)
            {
                Destroy(item);
            }
        }

        items = new List<GameObject>();
        dropdownContent = new List<TenureType>();

        int itemID = 0;
        foreach (TenureType tenureType in Enum.GetValues(typeof(TenureType)))
        {
            // Copy taken so each button's closure keeps its own index.
            int currentItemID = itemID;
            dropdownContent.Add(tenureType);

            GameObject container = Instantiate(dropdownItem, contentRectTransform);
            container.GetComponentInChildren<Text>(true).text = GetTenureTypeName(tenureType);
            container.GetComponent<Button>().onClick.AddListener(() => OnButtonClick(currentItemID));

            items.Add(container);
            container.SetActive(true);
            itemID++;
        }
    }

    /// <summary>
    /// Shows the type in the dropdown header only; the tenure scroll sets its own type when it
    /// calls this from Load.
    /// </summary>
    public void SetSelection(int id)
    {
        selectionText.text = GetTenureTypeName(dropdownContent[id]);
    }

    /// <summary>
    /// Closes the dropdown even when the already-selected item is clicked.
    /// </summary>
    public void OnButtonClick(int id)
    {
        SetSelection(id);
        scrollDialogueContent.SetTenureType(id);
        dropdownToggle.isOn = false;
    }

    /// <summary>
    /// UI keys "TenureType_" + member name, e.g. TenureType_socage.
    /// </summary>
    private string GetTenureTypeName(TenureType tenureType)
    {
        return LocalizationManager.instance.GetUIText("TenureType_" + tenureType.ToString());
    }
}
