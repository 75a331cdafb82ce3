/*
 * Switches between two display modes with the C key: 1920×1080 fullscreen and a 550×550 window.
 * Nothing is applied until the first press.
 */
using UnityEngine;

public class PANTALLAFULL : MonoBehaviour
{
    private int PCI;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            PCI++;
            // PCI cycles 0→1→0. It starts at 0, so the first press sets it to 1 and picks the
            // window.
            if (PCI >= 2)
            {
                PCI = 0;
            }
            UpdateResolution();
        }
    }

    void UpdateResolution()
    {
        if (PCI == 0)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        else if (PCI == 1)
        {
            Screen.SetResolution(550, 550, false);
        }
    }
}
