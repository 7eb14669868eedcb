using UnityEngine;

//In this class only handle firing rate etc
public class PlayerWeapon : MonoBehaviour
{
    public Weapon curWeapon;

    public Weapon defaultWeapon;
    public Weapon dualCannon;

    // Call our one and only weapon
    private void Start()
    {
        // The first shot waits one full fire interval.
        Invoke("CallShot", curWeapon.fireRate);
    }

    //Call it on repeat
    private void CallShot()
    {
        curWeapon.Shot();
        // The next delay is read from whichever weapon is current, so an upgrade changes the fire
        // rate from the next shot on.
        Invoke("CallShot", curWeapon.fireRate);
    }
}
