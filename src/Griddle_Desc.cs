/*
 * Holds a scene-wide handle to board effects. It spawns the special money prefab at a position and
 * runs an error flash that fades an image from the hide colour to the show colour and back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Griddle_Desc : MonoBehaviour {
    public static Griddle_Desc gate = null;

    public GameObject money;

    public Sprite Paint, Cross, FinishSprite, Shadow, OnHover, OnHoverCross;
    public Sprite tutorialBoard, Null;
	public Image err;

    public Color show;
    public Color hide;

    public float time;

    private Value V = new Value();

    public void Awake() {
        gate = this;

        err.enabled = false;
    }

    public void fSpawnSpecialMoney(Vector3 pos) {
        Instantiate(money, pos, Quaternion.Euler(0, 0, 0));
    }

    // ERROR SHOW
    public IEnumerator fErr() {
        // A call made while a flash is running does nothing, because err stays enabled until the
        // fade-out ends.
        if (!err.enabled) {
            err.enabled = true;

            err.color = hide;

            // WHITE SHOW
            V.SetSpeed(hide, show, time);

            // Each half takes time * Const.frameRate steps, one Const.timeStep wait apiece, with V
            // pacing the colour change.
            for (int i = 0; i < time * Const.frameRate; ++i) {
                err.color = V.MoveTowards(err.color, show);
                yield return new WaitForSeconds(Const.timeStep);
            }

            // WHITE HIDE
            V.SetSpeed(show, hide, time);

            for (int i = 0; i < time * Const.frameRate; ++i) {
                err.color = V.MoveTowards(err.color, hide);
                yield return new WaitForSeconds(Const.timeStep);
            }

            err.enabled = false;
        }
    }
    // ERROR SHOW
}
