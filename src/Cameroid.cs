/*
 * Exposes the scene camera through the static gate, which Awake sets. It converts fixed screen
 * points to world points at a depth equal to the camera's distance from z 0.
 */
using UnityEngine;

public class Cameroid : MonoBehaviour
{
    public static Cameroid gate;
    public Camera mainCamera;
    private Vector3 centerMouse;

    private void Awake()
    {
        gate = this;
    }

    public Vector3 CenterScreenToWorldPoint()
    {
        // Integer division drops the half pixel on odd sizes, so width 1921 gives 960.
        centerMouse.x = Screen.width / 2;
        centerMouse.y = Screen.height / 2;
        centerMouse.z = -mainCamera.transform.position.z;

        return mainCamera.ScreenToWorldPoint(centerMouse);
    }

    public Vector3 GetZoomerDesk(ZoomerDesk zoomerType)
    {
        // The point is 14.7% across the screen and 2.5% above its top edge.
        return mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.147f,
            Screen.height * 1.025f,
            -mainCamera.transform.position.z));
    }
}
