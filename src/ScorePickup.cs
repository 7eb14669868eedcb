/*
 * A pickup that adds amount to the session score when collected.
 */
using UnityEngine;
using PickupEffect;

public class ScorePickup : PickUp
{
    public int amount;
    public override void Pickup()
    {
        base.Pickup();
        PickupEffects.UpdateScore(amount);
    }
}
