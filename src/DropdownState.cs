/*
 * Two serializable dropdown states; closed is zero and therefore the default.
 */
using System;

[Serializable]
public enum DropdownState
{
    closed,
    open
}
