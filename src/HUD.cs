/*
 * Shows every life icon at start and hides one icon by index when asked.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    public GameObject[] vidas;

    void Start()
    {
        for (int i = 0; i < vidas.Length; i++)
        {
            vidas[i].SetActive(true);
        }
    }

    public void DesactivarVida(int indice)
    {
        // indice must be within 0 to vidas.Length-1.
        vidas[indice].SetActive(false);
    }
}
