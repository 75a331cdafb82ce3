/*
 * Moves an object back and forth between two world x limits at a constant speed and mirrors it
 * with an x scale of ±1 at each turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParaElAlcon : MonoBehaviour
{
    public float lmiteIzquierdo;
    public float limiteDerecho;
    public float speed;

    Vector2 direccion = Vector2.right;
    void Start()
    {
        
    }

    void Update()
    {
        // The move comes before the check, so the object can overshoot a limit by one frame's
        // step.
        transform.Translate((direccion * speed) * Time.deltaTime);

        if (transform.position.x >= limiteDerecho)
        {
            // Setting the scale to ±1 replaces any scale set in the editor.
            transform.localScale = new Vector3(-1, 1, 1);

            direccion = Vector2.left;
        }
        else if (transform.position.x <= lmiteIzquierdo)
        {
            transform.localScale = new Vector3(1, 1, 1);

            direccion = Vector2.right;
        }
    }
}
