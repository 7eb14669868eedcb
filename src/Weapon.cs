using UnityEngine;

//Weapon class
[RequireComponent(typeof(AudioSource))]
public class Weapon : MonoBehaviour
{
    public Transform weaponTip;
    public GameObject projectile;
    public AudioClip shotSFX;
    public float damage = 20f;
    public float fireRate = 1.0f;
    public float projectileSpeed = 350f;

    /// <summary>
    /// Fires one projectile from weaponTip and passes it the damage. Sound plays only when the
    /// sound setting is on, which is the default.
    /// </summary>
    public virtual void Shot()
    {
        //SOUND SFX
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(shotSFX);
        }

        //Passing the damage variable to ProjectileController script
        GameObject bullet = Instantiate(projectile, weaponTip.position, weaponTip.rotation) as GameObject;
        bullet.GetComponent<ProjectileController>().damage = damage;

        //Moving the Projectile upwards and along the tip's forward axis.
        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * projectileSpeed);
    }
}
