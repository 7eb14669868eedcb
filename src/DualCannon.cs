using UnityEngine;

//Derived on Weapon class
public class DualCannon : Weapon
{
    [Header("Additions")]
    public Transform secondTip;

    /// <summary>
    /// Fires the base shot, then an identical shot from secondTip. Each shot carries the full
    /// damage.
    /// </summary>
    public override void Shot()
    {
        base.Shot();

        GameObject bullet = Instantiate(projectile, secondTip.position, secondTip.rotation) as GameObject;
        bullet.GetComponent<ProjectileController>().damage = damage;

        //Moving the Projectile upwards and along the tip's forward axis.
        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * projectileSpeed);
    }
}
