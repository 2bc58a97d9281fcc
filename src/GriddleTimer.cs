/*
 * Counts play time in whole seconds: once a second it adds one to Griddle.gate.playTime unless
 * paused, and stops when the level finishes.
 */
using UnityEngine;
using System.Collections;

public class GriddleTimer : MonoBehaviour {

	void Start () {
        StartCoroutine(fTimer());
	}

    IEnumerator fTimer() {
		while (!Griddle.gate.finish) {
            if (!Status.onPause) {
                Griddle.gate.playTime++;
            }

            yield return new WaitForSeconds(1f);
		}
	}
}
