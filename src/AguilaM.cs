/*
 * Moves an enemy that chases the player whenever the player is closer than Distance and otherwise
 * loops through patrolPoints. Chasing plays the attack animation and aims the body at the player.
 * Patrolling faces the next point and restores the rotation stored at Start. The two modes share
 * correccion: Patrol sets it from the side the current point is on, and Girar uses it while
 * chasing. Start needs an object tagged Player to exist.
 */
using UnityEngine;

public class AguilaM : MonoBehaviour
{
    public float Distance;
    public float speed;
    private Transform target;
    private bool siguiendo;
    private Animator anim;

    private Vector3 originalScale;
    private Quaternion originalRotation;

    public Transform[] patrolPoints;
    private int currentPointIndex;

    /// <summary>
    /// Angle offset in degrees that Girar subtracts from its aim angle. Only Patrol writes it, so
    /// during a chase it holds the value from the last patrol heading, or 0 if Patrol has never
    /// run.
    /// </summary>
    private float correccion;

    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();

        originalScale = transform.localScale;
        originalRotation = transform.rotation;
    }

    private void Update()
    {
        // Both branches overwrite speed every frame with 0.7 or 0.6, so a value set in the
        // Inspector has no lasting effect.
        if (Vector2.Distance(transform.position, target.position) < Distance)
        {
            siguiendo = false;
            anim.SetBool("ataque", true);
            speed = 0.7f;

            transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            Girar();
        }
        else
        {
            speed = 0.6f;
            siguiendo = true;
            anim.SetBool("ataque", false);
            Patrol();
            transform.rotation = originalRotation; 
        }
    }

    void Girar()
    {
        // Example: with the player straight above, direction is (0,1) and angle is 90. With
        // correccion at 320, the z rotation becomes -230.
        Vector3 direction = (target.position - transform.position).normalized;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle - correccion));
    }

    void Patrol()
    {
        if (patrolPoints.Length == 0) return;

        Transform targetPoint = patrolPoints[currentPointIndex];

        // Update sets siguiendo to true just before it calls Patrol, so from Update this branch
        // always runs.
        if (siguiendo)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPoint.position, speed * Time.deltaTime);

            if (targetPoint.position.x - transform.position.x > 0)
            {

                transform.localScale = new Vector3(-1, 1, 1);
                correccion = 320;
            }
            else
            {

                transform.localScale = new Vector3(1, 1, 1);
                correccion = -120;
            }

            if (Vector2.Distance(transform.position, targetPoint.position) < 0.1f)
            {
                // The modulo wraps the index back to the start. With 3 points, index 2 advances to
                // 0.
                currentPointIndex = (currentPointIndex + 1) % patrolPoints.Length;
            }
        }
    }
}
