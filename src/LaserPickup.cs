/*
 * A pickup that plays the base sound, then spawns the Resources LaserBeam object.
 */
using UnityEngine;
using PickupEffect;

public class LaserPickup : PickUp {

    public override void Pickup()
    {
        base.Pickup();
        PickupEffects.CreateLaserBeam("LaserBeam");
    }
}
