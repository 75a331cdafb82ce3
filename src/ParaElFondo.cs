/*
 * Starts the animator on the "Fondo" state once when the object starts.
 */
using UnityEngine;

public class ParaElFondo : MonoBehaviour
{
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        anim.Play("Fondo");
    }
}
