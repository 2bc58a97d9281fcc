/*
 * Holds one pagination dot's object, transform and image for TrophiesRoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagin : MonoBehaviour
{
    public GameObject obj;
    public RectTransform rect;
    public Image img;
}
