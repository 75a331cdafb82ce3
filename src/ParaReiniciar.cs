/*
 * Loads the scene just before the active one in the build order when P is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParaReiniciar : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Build index minus one steps back one entry in the build settings list.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}        
