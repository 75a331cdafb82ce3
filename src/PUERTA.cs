/*
 * Opens the door by setting the Animator's "abre" flag when an object tagged Player collides with
 * this object's 2D collider.
 */
using UnityEngine;

public class PUERTA : MonoBehaviour
{
    private Animator Anim;

    
    private void Start()
    {
        Anim = GetComponent<Animator>();
        if (Anim == null)
        {
            Debug.LogError("Animator component not found on " + gameObject.name);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {   
            Debug.Log ("Player collided with the door");
            Anim.SetBool("abre",true);
        }
    }
}
