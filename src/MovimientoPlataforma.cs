/*
 * Walks a body back and forth and turns at ledges using a downward ground probe. On touching the
 * player it gives itself an impulse away from the player and stops walking for good, because
 * nothing sets canMove back to true. The run animation follows canMove every physics step.
 */
using UnityEngine;

public class MovimientoPlataforma : MonoBehaviour
{
    [SerializeField]
    private Transform controladorSuelo;
    [SerializeField]
    private float distancia;
    [SerializeField]
    private float velocidad;
    private bool derecha = true;

    private Rigidbody2D rb;
    private Animator anim;
    private bool canMove = true;

    public float pushForceX = 2f; 
    public float pushForceY = 1f; 

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        // An empty hit means no ground within distance below controladorSuelo.
        RaycastHit2D informationSuelo = Physics2D.Raycast(controladorSuelo.position, Vector2.down, distancia);

        if (canMove)
        {
            // Only the x velocity is set; y is kept, so gravity and the push impulse still act
            // vertically.
            rb.velocity = new Vector2(derecha ? velocidad : -velocidad, rb.velocity.y);
        }

        // It still turns at ledges after stopping, because only the velocity write and the run
        // animation depend on canMove.
        if (informationSuelo.collider == null)
        {
            Girar();
        }

        anim.SetBool("run", canMove);
    }

    void Girar()
    {
        derecha = !derecha;
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + 180, 0);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(controladorSuelo.transform.position, controladorSuelo.transform.position + (Vector3.down * distancia));
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {

            Vector2 pushDirection;
            // Example: if this body is at x 0 and the player at x 2, the push is (-2, 1) with the
            // defaults, away from the player and upward.
            if (transform.position.x < collision.transform.position.x)
            {
                pushDirection = new Vector2(-pushForceX, pushForceY);
            }
            else
            {
                pushDirection = new Vector2(pushForceX, pushForceY);
            }

            // Impulse applies the vector as an instant change in momentum on this body, not on the
            // player.
            rb.AddForce(pushDirection, ForceMode2D.Impulse);

            StopMovement();
        }
    }

    /// <summary>
    /// After this call the velocity write in FixedUpdate is skipped. The impulse then decays under
    /// physics alone.
    /// </summary>
    private void StopMovement()
    {

        anim.SetBool("run", false);
        anim.SetBool("Idel", true);
        canMove = false;
    }
}
