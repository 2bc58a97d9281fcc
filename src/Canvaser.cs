/*
 * On Awake, points this object's Canvas at Cameroid's camera, so a Cameroid must already have set
 * gate.
 */
using UnityEngine;

public class Canvaser : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Canvas>().worldCamera = Cameroid.gate.mainCamera;
    }
}
