/*
 * Registers the zone toggle with the player manager and shows or hides the overlay and zone
 * tilemaps as it changes.
 */
using UnityEngine;
using UnityEngine.UI; 


public class ZoneVisibleToggleButton : MonoBehaviour
{
    public Toggle zoneVisibleToggle;

    private void Awake()
    {
        PlayerManager.instance.zoneVisibleToggle = zoneVisibleToggle;
        zoneVisibleToggle.onValueChanged.AddListener(OnValueChanged);
        // Listeners run in the order added, so the tilemaps switch before PlayerManager is
        // notified.
        zoneVisibleToggle.onValueChanged.AddListener(PlayerManager.instance.OnZoneToggleValueChanged);

    }

    void OnValueChanged(bool value)
    {
        BuildManager.instance.overlayTilemap.gameObject.SetActive(value);
        BuildManager.instance.zonesTilemap.gameObject.SetActive(value);
    }
}
