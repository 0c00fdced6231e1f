/*
 * Three wall tile behaviors; Complex is zero and therefore the default.
 */
using UnityEngine;

public enum WallTileBehavior
{
    Complex, Simple, Single
}
