/*
 * Spins the obj transform by rotation degrees per second, frame-rate independent.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
    public Vector3 rotation;
    public Transform obj;

    // Update is called once per frame
    void Update () {
        obj.Rotate(rotation * Time.deltaTime);
    }
}
