/*
 * Acts as a pickup that, on contact with the player, plays a clip through the persistent audio
 * controller, logs "Checkpoint", fires the "Recoge" trigger and destroys itself after 0.1 seconds.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    [SerializeField]
    private AudioClip sonido1;
    private Animator Anim;

    void Start()
    {
        Anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The static instance must already exist, or this call fails.
            ControladorAudio.instance.EjecutarSonido(sonido1);
            Debug.Log("Checkpoint");
            Anim.SetTrigger("Recoge");

            Destroy(gameObject, 0.1f);
        }
    }

}
