using UnityEngine;
using UnityEngine.SceneManagement;

public class ParaMurcielago : MonoBehaviour
{
    public float lmiteIzquierdo;
    public float limiteDerecho;
    public float speed;
    Vector2 direccion = Vector2.right;
    /// <summary>
    /// Captured at Start and reapplied, facing the travel direction, at the top of every Update.
    /// </summary>
    private Vector3 escalaInicial; // Variable para almacenar la escala inicial

    void Start()
    {
        // Guarda la escala inicial del objeto
        escalaInicial = transform.localScale;
    }

    void Update()
    {
        // Restablece la escala inicial del objeto
        transform.localScale = new Vector3(direccion.x * escalaInicial.x, escalaInicial.y, escalaInicial.z);

        // Lógica de movimiento
        transform.Translate((direccion * speed) * Time.deltaTime);

        if (transform.position.x >= limiteDerecho)
        {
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
