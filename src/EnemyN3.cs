/*
 * Runs the same patrol, hit and stun cycle between two marker transforms as the other enemy
 * walker. Its animator parameter is "Stunt" with a capital S, and it is removed 1 second after
 * health reaches zero. Laser damages it only from its trigger handler, because the collision
 * handler looks for the other enemy type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyN3 : MonoBehaviour
{
    private AudioSource audioSource;
    private float limiteIzq;
    private float limiteDer;

    public float speed;
    private Animator Anim;
    private Rigidbody2D rb;
    private Vector2 direccion = Vector2.right;
    private bool CanMove;
    private SpriteRenderer spriteRenderer;
    private Color originalColor;
    public Transform leftLimitTransform;
    public Transform rightLimitTransform;

    [SerializeField] private int health = 10;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        Anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        CanMove = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;

        // If a marker is missing, its limit stays at 0.
        if (leftLimitTransform != null)
        {
            limiteIzq = leftLimitTransform.position.x;
        }
        if (rightLimitTransform != null)
        {
            limiteDer = rightLimitTransform.position.x;
        }
    }

    void Update()
    {
        if (CanMove)
        {
            transform.Translate((direccion * speed) * Time.deltaTime);
        }

        // The turn checks run after the move and ignore CanMove. Setting the scale to ±1 also
        // replaces any scale set in the editor.
        if (transform.position.x >= limiteDer)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            direccion = Vector2.left;
        }
        else if (transform.position.x <= limiteIzq)
        {
            transform.localScale = new Vector3(1, 1, 1);
            direccion = Vector2.right;
        }
    }

    public void TakeDamage(int damage)
    {
        // At the default health of 10, ten 1-point hits are needed to reach the death branch.
        health -= damage;

        if (audioSource != null)
        {
            audioSource.Play();
        }

        StartCoroutine(FlashColor(Color.red, 0.1f));

        // Each hit at or below zero health queues one more Die call, 1 second later.
        if (health <= 0)
        {
            CanMove = false;
            Anim.SetBool("Stunt", true);
            Invoke("Die", 1f);
        }
    }

    /// <summary>
    /// Returns to the color captured in Start once the wait is over.
    /// </summary>
    IEnumerator FlashColor(Color color, float time)
    {
        spriteRenderer.color = color;

        yield return new WaitForSeconds(time);

        spriteRenderer.color = originalColor;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CanMove = false;
            Anim.SetBool("Stunt", true);
            // Every contact queues its own Revivir, so the stun can end sooner than 2 seconds
            // after the latest touch.
            Invoke("Revivir", 2f);
        }
    }

     void Revivir()
    {
        // Prevents a defeated enemy from walking again before Die removes it.
        if (health > 0)
        {
            Anim.SetBool("Stunt", false);
            CanMove = true;
        }
    }

    void Die()
    {
        Destroy(gameObject);
    }
}
