/*
 * Registers the instance as Griddle_Errors.gate on Awake and holds the sprites and images set for
 * error marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Griddle_Errors : MonoBehaviour {
    public static Griddle_Errors gate;

    public Sprite Enable;
    public Sprite Cross;
    public Sprite Disable;

    public Image[] ErrorsSprites;

    private const int MAX_ERRORS = 6;

    private void Awake() {
        gate = this;
    }

    private void Start() {
    }

    public void fSetDisable() {
    }

    public void fPaintError() {
    }
}
