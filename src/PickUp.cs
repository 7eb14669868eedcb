using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class PickUp : MonoBehaviour {
    public float spawnDuration;
    public GameObject audioSFX;

	// Use this for initialization
	void Start ()
    {
        // An uncollected pickup disappears after spawnDuration seconds.
        Destroy(gameObject, spawnDuration);
	}

    //Take in colided object
   void OnCollisionEnter2D(Collision2D col)
    {
        // The pickup responds only to the object tagged Player2. The effects themselves look up
        // the object tagged Player.
        if(col.gameObject.tag == "Player2")
        {
            Pickup();
            Destroy(gameObject);
        }
    }

    //Override in subclass
    public virtual void Pickup()
    {
        //Play Audio
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            Instantiate(audioSFX, transform.position, Quaternion.identity);
        }
    }
}
