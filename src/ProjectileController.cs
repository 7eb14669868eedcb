using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(BoxCollider2D))]
public class ProjectileController : MonoBehaviour
{
    [HideInInspector]
    public float damage;

    //Damage the enemy it hits; an enemy or a wall removes it
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            col.gameObject.SendMessage("ApplyDamage", damage);
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
