/*
 * Sets the main camera's orthographic size once at startup from the screen's height-to-width
 * ratio.
 */
using UnityEngine;

public class CameraSetting : MonoBehaviour
{
    public float ScreenAspect;
    public int CamSizeS;
    public int CamSizeL;

    void Awake()
    {
        float width = Screen.width;
        float height = Screen.height;

        ScreenAspect = height / width;

        // A 1080 by 1920 portrait screen gives about 1.7778, just under 1.778, so it takes
        // CamSizeS.
        if (ScreenAspect < 1.778f)
        {
            Camera.main.orthographicSize = CamSizeS;
        }

        else
        {
            Camera.main.orthographicSize = CamSizeL;
        }
    }
}
