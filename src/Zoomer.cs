/*
 * Fits the orthographic camera to the screen. At 16:9 or wider the size stays at baseSize; on
 * narrower screens it grows so the visible width matches 16:9. It recalculates on Awake and
 * whenever the fullscreen state changes.
 */
using UnityEngine;

public class Zoomer : MonoBehaviour
{
    public Camera cam;
    public float baseSize;
    private bool fullScreen; // для перерисовки в случае если вышли из полного экрана.

    private const float EDITOR_WIDTH = 16;
    private const float EDITOR_HEIGHT = 9;

    private void Awake()
    {
        SetZoom();
    }

    private void SetZoom()
    {
        float width = Screen.width;
        float height = Screen.height;
        float ratio = EDITOR_WIDTH / EDITOR_HEIGHT;

        if (width / height <= ratio)
        {
            // baseSize 5 on a 4:3 screen gives 1.778 × 5 / 1.333 ≈ 6.67.
            cam.orthographicSize =
                ratio * baseSize / (width / height);
        }
        else
        {
            cam.orthographicSize = baseSize;
        }

    }

    private void Update()
    {
        if (Screen.fullScreen != fullScreen)
        {
            SetZoom();
            fullScreen = Screen.fullScreen;
        }
    }
}
