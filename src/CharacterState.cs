using UnityEngine;

/// <summary>
/// Ordered by priority: the highest state requested during a frame wins, so keep NONE first and
/// put each state after the ones it must beat (a jump beats running, falling beats airborne,
/// stunned beats everything).
/// </summary>
public enum CharacterState
{
    NONE,
    IDLE,
    WALKING,
    SLIDING,
    RUNNING,
    CROUCHING,
    CROUCH_SLIDING,
    AIRBORNE,
    FALLING,
    HOLDING,
    CLIMBING,
    JUMPING,
    DOUBLE_JUMPING,
    WALL_JUMPING,
    WALL_SLIDING,
    SWIMMING,
    LEDGE_HANGING,
    LEDGE_CLIMBING,
    LEDGE_CLIMB_FINISHED,
    CLIMB_TOP_OF_LADDER_UP,
    CLIMB_TOP_OF_LADDER_DOWN,
    STUNNED
}
