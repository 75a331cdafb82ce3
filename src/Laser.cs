/*
 * Moves a pooled laser shot along its own facing and deactivates it once it leaves a fixed world
 * box or hits something solid, which frees it for LasserPool to hand out again. Enemies it touches
 * take 1 damage.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    [SerializeField]
    private float speed = 10f;
    private Animator Anim;

    void Start()
    {
        Anim = GetComponent<Animator>();
    }

    void Update()
    {
        // Translate works in local space by default, so the object's rotation sets the direction
        // of travel.
        transform.Translate(Vector2.right * speed * Time.deltaTime);

        // The world bounds are ±50 on x and ±20 on y.
        if (transform.position.x > 50 || transform.position.x < -50 || transform.position.y > 20 || transform.position.y < -20)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every solid collision deactivates the laser. On this path only EnemyN2 takes damage.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        EnemyN2 enemy = collision.gameObject.GetComponent<EnemyN2>();

        if (enemy != null)
        {
            enemy.TakeDamage(1);
        }

        if (collision.gameObject.CompareTag("EnemyMatable"))
        {
            gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        EnemyN2 n2 = other.gameObject.GetComponent<EnemyN2>();
        EnemyN3 n3 = other.gameObject.GetComponent<EnemyN3>();

        if (n3 != null)
        {
            n3.TakeDamage(1);
        }
        if (n2 != null)
        {
            n2.TakeDamage(1);
        }

        // A trigger hit leaves the laser active unless the other object is tagged EnemyMatable, so
        // one shot can damage several trigger enemies in a row.
        if (other.gameObject.CompareTag("EnemyMatable"))
        {
            gameObject.SetActive(false);
        }

    }
}
