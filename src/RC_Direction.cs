/*
 * The world axis a RaycastCollider casts along; any unlisted value casts right.
 */
using UnityEngine;

public enum RC_Direction
{
    UP,
    DOWN,
    LEFT,
    RIGHT
}
