using UnityEngine;

public class LadderCollider : Ladder
{
    /// <summary>
    /// Carries its climber, which is what makes the controller's myParent a Ladder while climbing.
    /// </summary>
    public override Transform ParentOnStand(RaycastCharacterController character)
    {
        return myTransform;
    }
}
