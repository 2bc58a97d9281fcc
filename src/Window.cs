/*
 * Sets Status.AnyWindowActive while this object is enabled, sets it again every fixed step, and
 * clears it on disable.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    private void OnEnable()
    {
        Status.AnyWindowActive = true;
    }
    private void OnDisable()
    {
        Status.AnyWindowActive = false;
    }
    private void FixedUpdate()
    {
        Status.AnyWindowActive = true;
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
