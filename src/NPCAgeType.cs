/*
 * Life stages of an NPC, from Child up to Elder.
 */
using UnityEngine;

public enum NPCAgeType {
    Child,
    Adolescent,
    Adult,
    Elder
}
