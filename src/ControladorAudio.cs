/*
 * Keeps one audio player that survives scene loads. Other scripts play one-shot clips through the
 * static instance.
 */
using UnityEngine;

public class ControladorAudio : MonoBehaviour
{
    public static ControladorAudio instance;
    public AudioSource audioSource;

    void Awake()
    {
        // The first object to wake claims the instance. Any later copy removes itself, so only the
        // first copy's AudioSource is used.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        audioSource = GetComponent<AudioSource>();
    }

    public void EjecutarSonido(AudioClip sonido)
    {
        audioSource.PlayOneShot(sonido);
    }
}
