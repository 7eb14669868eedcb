using UnityEngine;
using PickupEffect;

/// <summary>
/// Raises the player's shield for the configured duration.
/// </summary>
public class Shield : PickUp {
    //Class with unique effect
    public float duration; // One Time Value like touching with Player

    public override void Pickup()
    {
        base.Pickup();
        PickupEffects.ApplyShieldEffect(duration);
    }
}
