using UnityEngine;

/// <summary>
/// One ray of the character: it starts at transform.position + offset and runs distance units
/// along direction, in world axes.
/// </summary>
[System.Serializable]
public class RaycastCollider
{
    public Transform transform;
    public Vector3 offset;
    public float distance;
    public RC_Direction direction;

    private Vector3 Direction
    {
        get
        {
            switch (direction)
            {
                case RC_Direction.UP:
                    return new Vector3(0, 1, 0);
                case RC_Direction.DOWN:
                    return new Vector3(0, -1, 0);
                case RC_Direction.LEFT:
                    return new Vector3(-1, 0, 0);
                default:
                    return new Vector3(1, 0, 0);
            }
        }
    }

    /// <summary>
    /// The nearest hit. A miss gives an empty RaycastHit (no collider, distance 0, normal zero),
    /// which the controller's pushback sums rely on.
    /// </summary>
    public RaycastHit GetCollision(int layerMask, float extraDistance = 0)
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position + offset, Direction, out hit, distance + extraDistance, layerMask))
        {
            return hit;
        }

        return new RaycastHit();
    }

    public RaycastHit[] GetAllCollision(int layerMask, float extraDistance)
    {
        return Physics.RaycastAll(transform.position + offset, Direction, distance + extraDistance, layerMask);
    }

    public bool IsColliding(int layerMask, float extraDistance = 0, float extraYOffset = 0)
    {
        RaycastHit hit;

        return Physics.Raycast(transform.position + offset + new Vector3(0, extraYOffset, 0), Direction, out hit, distance + extraDistance, layerMask);
    }

    public void DrawRayCast()
    {
        Debug.DrawRay(transform.position + offset, Direction * distance);
    }
}
