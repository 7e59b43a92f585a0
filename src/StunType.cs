/*
 * Three stun kinds: none, or input stopped along with x or y movement.
 */
using UnityEngine;

public enum StunType
{
    NONE,
    STOP_INPUT_AND_X_MOVEMENT,
    STOP_INPUT_AND_Y_MOVEMENT
}
