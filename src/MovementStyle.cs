/*
 * Three horizontal movement styles; MovementDetails defaults to PHYSICS_LIKE.
 */
using UnityEngine;

public enum MovementStyle
{
    PHYSICS_LIKE,
    DIGITAL,
    DIGITAL_WITH_SLIDE
}
