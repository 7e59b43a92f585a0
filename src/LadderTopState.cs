/*
 * Six named steps for going over, or down from, a ladder top.
 */
using UnityEngine;

public enum LadderTopState
{
    CLIMBING_UP,
    FINISHED_UP,
    CLIMBING_DOWN,
    CLIMBING_DOWN_ACTION,
    CLIMBING_DOWN_PAUSE,
    FINISHED_DOWN
}
