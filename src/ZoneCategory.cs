/*
 * Three zone categories: Peasantry, Manor and Clergy; Peasantry is the default.
 */
using UnityEngine;

public enum ZoneCategory
{
    Peasantry,
    Manor,
    Clergy
}
