/*
 * Broad social classes that a room type can be filed under.
 */
using UnityEngine;

public enum RoomCategory {
    Peasantry,
    Manor,
    Clergy
}
