/*
 * Forces the window to the configured width, height and fullscreen mode at startup, then reapplies
 * them on any frame where the screen differs.
 */
using UnityEngine;

public class FixedResolution : MonoBehaviour
{
    public bool isFullScreen;
    public int width = 1920;
    public int height = 1080;

    private void Awake()
    {
        Screen.SetResolution(width, height, isFullScreen);
    }

    private void Update()
    {
        if (Screen.width != width || Screen.height != height || Screen.fullScreen != isFullScreen)
        {
            Screen.SetResolution(width, height, isFullScreen);
        }
    }
}
