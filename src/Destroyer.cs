/*
 * Destroys its own GameObject on Awake, so the object never stays in a loaded scene.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    private void Awake()
    {
        Destroy(gameObject);
    }
}
