/*
 * A pickup that plays the base pickup sound, then gives the player dual cannons for duration
 * seconds.
 */
using UnityEngine;
using PickupEffect;

public class CannonPickup : PickUp
{
    public float duration;
    public override void Pickup()
    {
        base.Pickup();
        PickupEffects.ApplyDualCannonEffect(duration);
    }
}
