/*
 * Raises a hazard upward once the player comes within detectionRadius, and destroys it when it
 * passes world y 15.
 */
using UnityEngine;

public class PinBajos : MonoBehaviour
{
    public float detectionRadius = 5f;
    public float fallSpeed = 5f;

    private bool isFalling = false;
    private Transform player;

    void Start()
    {
        // Needs an object tagged Player at Start.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        // The distance is measured in 3D, so a difference in z also counts.
        if (Vector3.Distance(transform.position, player.position) <= detectionRadius)
        {
            // The trigger latches: once the hazard starts rising, it keeps going even if the
            // player leaves.
            isFalling = true;
        }

        if (isFalling)
        {
            transform.position += Vector3.up * fallSpeed * Time.deltaTime;
        }

        // A hazard placed above y 15 is destroyed on its first Update.
        if (transform.position.y > 15)
        {
            Destroy(gameObject);
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }
}
