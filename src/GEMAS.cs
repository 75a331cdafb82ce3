/*
 * Bobs a pickup up and down around its start position. On contact with the player it plays a clip
 * through the persistent audio controller, fires the "Recoge" animation trigger and is destroyed
 * shortly after.
 */
using UnityEngine;

public class GEMAS : MonoBehaviour
{
    [SerializeField]
    private AudioClip sonido1;
    private Animator Anim;
    private Vector3 startPosition;
    public float amplitude = 0.1f;
    public float frequency = 1.0f;
    void Start()
    {
        Anim = GetComponent<Animator>();
        startPosition = transform.localPosition;
    }

    private void Update()
    {
        // The offset swings between -amplitude and +amplitude. With the defaults it stays within
        // ±0.1 and repeats every 2π seconds, about 6.28 s.
        float offset = Mathf.Sin(Time.time * frequency) * amplitude;
        transform.localPosition = startPosition + new Vector3(0, offset, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The clip plays on the persistent ControladorAudio, so destroying the gem does not
            // cut the sound off. An object holding that instance must exist in the scene.
            ControladorAudio.instance.EjecutarSonido(sonido1);
            Debug.Log("GEMA");
            Anim.SetTrigger("Recoge");

            // The 0.1-second delay gives the Recoge trigger a moment before the object is removed.
            Destroy(gameObject, 0.1f);
        }
    }
}
