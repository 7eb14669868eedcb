using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource))]
public class EnemyController : MonoBehaviour {
    public float maxHealth = 20f;
    public float minMoveSpeed = 1.2f;
    public float maxMoveSpeed = 1.8f;

    //Private fields
    float curHealth;
    float moveSpeed;
    GameObject gameController;

    bool isDead;
    GameObject explosion;

    // Use this for initialization
    void Start () {
        gameController = GameObject.FindGameObjectWithTag("GameController");
        explosion = Resources.Load("Global/explosion") as GameObject;

        // Speed grows in steps: score divided by levelIncrease uses integer division when both are
        // ints, so with levelIncrease 10 a score of 25 adds speedIncrease twice.
        float minSpeed = minMoveSpeed + Session.speedIncrease * (Session.score/Session.levelIncrease);
        float maxSpeed = maxMoveSpeed + Session.speedIncrease * (Session.score / Session.levelIncrease);

        // Once past the cap, the range becomes maxSpeed minus 2 up to maxSpeed plus 1, so
        // late-game enemies still vary in speed.
        if(minSpeed > Session.maxSpeed)
        {
            minSpeed = Session.maxSpeed - 2f;
        }
        if (maxSpeed > Session.maxSpeed)
        {
            maxSpeed = Session.maxSpeed + 1f;
        }

        moveSpeed = UnityEngine.Random.Range(minSpeed, maxSpeed);
        // Gravity is switched off so the only downward motion is the Translate in FixedUpdate.
        GetComponent<Rigidbody2D>().gravityScale = 0;
        curHealth = maxHealth;
	}

    //Move in FixedUpdate so enemies keep constant speed no matter the frame rate
    void FixedUpdate()
    {
        //Move downwards towards player
        transform.Translate(-transform.up * (moveSpeed * Time.deltaTime));
    }
    /// <summary>
    /// Health keeps dropping after death, but Explode makes only the first hit that brings health
    /// to zero or below count as the kill.
    /// </summary>
    void ApplyDamage(float dmg)
    {
        curHealth -= dmg;

        if (curHealth > 0)
            return;

        Explode();
    }
    
    /// <summary>
    /// A laser beam destroys the enemy outright. A player hit ends the game unless the shield is
    /// active, in which case the enemy explodes instead.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        //Destroy if enemy hits a wall
        if (col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }

        //Player hit
        if (col.gameObject.tag == "LaserBeam")
        {
            Explode();
        }
        if (col.gameObject.tag == "Player2")
        {
            if (!col.gameObject.GetComponentInParent<PlayerWatcher>().shieldIsActive)
            {
                FindObjectOfType<GameWatcher>().EndGame();               
            }
            else
            {
                Explode();
            }
        }
    }

    /// <summary>
    /// An enemy explodes once, however many hits reach it in a frame. The explosion can drop a
    /// pickup and always adds one point before the object is removed.
    /// </summary>
    void Explode()
    {
        if (isDead)
            return;

        isDead = true;
        gameController.GetComponent<PickupGenerator>().SpawnPickup(transform.position);
        Instantiate(explosion, transform.position, Quaternion.identity);
        FindObjectOfType<GameWatcher>().UpdateScore(1, false);
        Destroy(gameObject);
    }
}
