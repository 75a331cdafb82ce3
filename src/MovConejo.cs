/*
 * Walks a body left or right at a fixed speed. Each physics step a short downward ray from
 * controladorSuelo checks for ground, and the body turns around when the ray finds none.
 */
using UnityEngine;

public class MovConejo : MonoBehaviour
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

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        // Any collider within distance below the probe counts as ground.
        RaycastHit2D informationSuelo = Physics2D.Raycast(controladorSuelo.position, Vector2.down, distancia);

        rb.velocity = new Vector2(derecha ? velocidad : -velocidad, rb.velocity.y);

        if (informationSuelo.collider == null)
        {
            Girar();
        }

    }

    void Girar()
    {
        derecha = !derecha;
        // The y rotation turns by 180 in step with the derecha flip, so the facing matches the
        // sign of the velocity. This line also resets x and z rotation to 0.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + 180, 0);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the probe ray in the editor so distance can be tuned.
        Gizmos.DrawLine(controladorSuelo.transform.position, controladorSuelo.transform.position + (Vector3.down * distancia));
    }

}
