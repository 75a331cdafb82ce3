/*
 * Drops a hazard downward once the player comes within detectionRadius, and destroys it when it
 * falls below world y 7.
 */
using UnityEngine;

public class PINCHOS : MonoBehaviour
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
        // Once set, isFalling is never cleared, so the hazard keeps falling even after the player
        // moves away.
        if (Vector3.Distance(transform.position, player.position) <= detectionRadius)
        {
            isFalling = true;
        }

        if (isFalling)
        {
            transform.position += Vector3.down * fallSpeed * Time.deltaTime;
        }

        // The limit is in world units. A hazard that starts below y 7 is destroyed on its first
        // Update.
        if (transform.position.y < 7)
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
