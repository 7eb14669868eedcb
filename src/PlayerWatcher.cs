using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class PlayerWatcher : MonoBehaviour {
    [Header("Shield Configuration")]
    public bool shieldIsActive;
    public GameObject shieldObj;
    public float colorFade;
    public Color shieldColor, endColor;

    SpriteRenderer sr;

	// Use this for initialization
	void Start () {
        sr = shieldObj.GetComponent<SpriteRenderer>();
        sr.color = shieldColor;
	}
	
	// Update is called once per frame
	void Update () {
        //Update shield colors
        if (shieldIsActive)
        {
            // The shield fades from shieldColor toward endColor while it is active.
            sr.color = Color.Lerp(sr.color, endColor, colorFade * Time.deltaTime);
        }
	}

    //Start using shield - From Pickups class - Pickup effects
    //Specify in editor for how long the shield is up for (duration)
    public void ShieldUp(float duration)
    {
        //If player picks up another power up witin same time frame - reset duration timer
        CancelInvoke("ShieldDown");
        shieldIsActive = true;
        sr.color = shieldColor;

        shieldObj.SetActive(true);
        Invoke("ShieldDown", duration);
    }

    //Deactivate shield
    public void ShieldDown()
    {
        try
        {
            shieldIsActive = false;
            // The colour is reset here so the next activation starts fresh.
            sr.color = shieldColor;

            shieldObj.SetActive(false);
            Debug.Log("Shield down");
        }
        catch (System.Exception)
        {
            // Just in case the game ends
        }

    }

    //Ugrade player weapon from PickupEffects as power up
    public void DualCannonUp(float duration)
    {
        //If player picks up another power up witin same time frame - reset duration timer
        CancelInvoke("DualCannonDown");

        GetComponent<PlayerWeapon>().curWeapon = GetComponent<PlayerWeapon>().dualCannon;
        Invoke("DualCannonDown", duration);

    }

    //Deactivate player weapon upgrade
    public void DualCannonDown()
    {
        try
        {
            GetComponent<PlayerWeapon>().curWeapon = GetComponent<PlayerWeapon>().defaultWeapon;
        }
        catch (System.Exception)
        {
            // Just in case player ended game
        }
    }
}
