/*
 * Four scroll states; hidden is zero, and reopen sits between closed and open.
 */
using UnityEngine;

public enum UIScrollAnimationState
{
    hidden,
    closed,
    reopen,
    open
}
