/*
 * Four steps of a ledge hang, from the transition to finished.
 */
using UnityEngine;

public enum LedgeHangingState
{
    TRANSITION,
    HANG,
    CLIMBING,
    FINISHED
}
