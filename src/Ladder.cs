/*
 * Base for ladder platforms; the ledge-climb height is read from its LadderControl.
 */
using UnityEngine;

public abstract class Ladder : Platform {

    public LadderControl control;

    public float LedgeClimbHeight
    {
        get { return control.LedgeClimbHeight; }
    }

}
