/*
 * Moods an NPC can have, from Happy through Lonely.
 */
using UnityEngine;

public enum NPCMood
{
    Happy,
    Humorous,
    Optimistic,
    Curageous,
    Encouraging,
    Sad,
    Pessimistic,
    Hurt,
    Angry,
    Scared,
    Paranoid,
    Desperate,
    Lonely
}
