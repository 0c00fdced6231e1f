/*
 * Bundles one NPC's body, clothes, beard, hair and head animation collections with a hair tint
 * color.
 */
using UnityEngine;
public struct NPCAnimStruct
{
    public AnimationCollection body;
    public AnimationCollection clothes;
    public AnimationCollection beard;
    public AnimationCollection hair;
    public AnimationCollection head;
    public Color hairColor;
}
