/*
 * Base for rope platforms, linking each one to a RopeControl.
 */
using UnityEngine;

public abstract class Rope : Platform {

    public RopeControl control;

}
