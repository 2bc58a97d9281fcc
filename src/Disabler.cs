/*
 * Deactivates its object after timeout seconds, or at once when timeout is zero or less, then
 * removes itself.
 */
using UnityEngine;

public class Disabler : MonoBehaviour {

	public float timeout;

    void Start()
    {
        if (timeout > 0)
        {
            Invoke("Disable", timeout);
        }
        else
        {
            Disable();
        }
    }

    void Disable()
    {
        gameObject.SetActive(false);
        Destroy(this);
    }
}
