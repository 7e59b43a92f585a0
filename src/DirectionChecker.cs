using UnityEngine;

/// <summary>
/// Keeps the character's facing: 1 right, -1 left. It starts at 1 because the rays are authored
/// facing right.
/// </summary>
public class DirectionChecker : MonoBehaviour
{
    private int currentDirection = 1;

    public int CurrentDirection
    {
        get { return currentDirection; }
    }

    /// <summary>
    /// Input decides the facing, then motion; with neither the facing stays. On a turn the rays
    /// are mirrored.
    /// </summary>
    public void UpdateDirection(RaycastCharacterController character)
    {
        int direction = currentDirection;

        if (character.characterInput.x > 0)
        {
            direction = 1;
        }
        else if (character.characterInput.x < 0)
        {
            direction = -1;
        }
        else if (character.Velocity.x > 0)
        {
            direction = 1;
        }
        else if (character.Velocity.x < 0)
        {
            direction = -1;
        }

        if (direction != currentDirection)
        {
            currentDirection = direction;
            character.SwitchColliders();
        }
    }
}
