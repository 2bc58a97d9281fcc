/*
 * Coroutines that drive tutorial demonstrations on the shared Griddle grid: blinking random or
 * listed cells, swinging arrows between two positions, and scripted hand or mouse gestures that
 * reveal, cross, reset or mark cells. Most loops run until the caller stops them with
 * StopAllCoroutines. They count their own steps in a timer, turn seconds into steps through
 * Const.frameRate, and wait Const.timeStep between steps. While Status.onPause is set they yield
 * each frame without advancing the timer, so a paused demo resumes where it stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Tutorial_Animations : MonoBehaviour {

	/// <summary>
	/// The last cell blinked, kept so fBlink never picks the same cell twice in a row.
	/// </summary>
	int savedX;
	int savedY;
	int x;
	int y;

	public Sprite handCrossNormal;
	public Sprite handCrossClicked;

	public Griddle_CancelPaint GCP;
	public GriddleCellController GCC;

	/// <summary>
	/// Blinks ten cells in turn, 0.15 s apart, so the sequence lasts about 1.5 s and then ends by
	/// itself.
	/// </summary>
	public IEnumerator fCellBlinked () {
		int i = 0;
		while (i < 10) {
			fBlink();
			i++;
			yield return new WaitForSeconds(0.15f);
		}
	}

	void fBlink () {
		// Redraws until the new cell differs from the previous one; on the first call both pairs
		// start at zero, so that draw only rejects cell (0,0).
		while (savedX == x && savedY == y) {
			x = Random.Range(0, Griddle.gate.girdSize[0]);
			y = Random.Range(0, Griddle.gate.girdSize[1]);
		}
		savedX = x;
		savedY = y;
		// The blink runs on the cell's own component, so StopAllCoroutines on this component does
		// not cut it short.
		Griddle.gate.cellsScript[x,y].StartCoroutine(Griddle.gate.cellsScript[x,y].fBlink());
	} //fBlink()

	/// <summary>
	/// Moves each arrow i back and forth between min[i] and max[i], starting at min[i]; arrow and
	/// max must be at least as long as min.
	/// </summary>
	public IEnumerator fArrowAnim (Transform[] arrow, Vector3[] min, Vector3[] max) {
		float time = 1f;
		Value[] V = new Value[min.Length];
		for (int i = 0; i < min.Length; i++) {
			V[i] = new Value();
			V[i].SetSpeed(min[i], max[i], time);
			arrow[i].localPosition = min[i];
		}
		Vector3[] target = max;
		// timer counts steps, not seconds: the target flips after time * Const.frameRate steps
		// whether or not the arrows have arrived, so with time = 1 a flip comes every frameRate
		// steps.
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			for (int i = 0; i < min.Length; i++) {
				arrow[i].localPosition = V[i].MoveTowards(arrow[i].localPosition, target[i]);
			}
			timer++;
			if (timer >= time * Const.frameRate) {
				// Compares array references; target is always one of the two passed arrays, so
				// this tells which end is the current goal.
				if (target == min) {
					target = max;
				} else { target = min; }
				timer = 0;
			}
			yield return new WaitForSeconds(Const.timeStep);
		}
	}

	/// <summary>
	/// Same swing for UI arrows using anchored positions, but only arrow[0] is driven; further
	/// entries are ignored.
	/// </summary>
	public IEnumerator fArrowAnim (RectTransform[] arrow, Vector2 min, Vector2 max) {
		float time = 1f;
		Value[] V = new Value[1];
		for (int i = 0; i < 1; i++) {
			V[i] = new Value();
			V[i].SetSpeed(min, max, time);
			arrow[i].anchoredPosition = min;
		}
		Vector2 target = max;
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			for (int i = 0; i < 1; i++) {
				arrow[i].anchoredPosition = V[i].MoveTowards(arrow[i].anchoredPosition, target);
			}
			timer++;
			if (timer >= time * Const.frameRate) {
				if (target == min) {
					target = max;
				} else { target = min; }
				timer = 0;
			}
			yield return new WaitForSeconds(Const.timeStep);
		}
	}

	/// <summary>
	/// Starts each marked cell's board blink in one pass and finishes on the next frame; array must
	/// be at least 10 by 10, and only positive entries count.
	/// </summary>
	public IEnumerator fBlinkBoard (int[,] array) {
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				if (array[i,j] > 0) {
					Griddle.gate.cellsScript[i,j].fBlinkBoard();
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Hand demo of painting. The hand moves steps[0] to steps[1] to steps[2] to steps[3], then
	/// restarts, revealing cells (xx[i], yy[i]) one by one on the way to steps[2]. xx and yy must
	/// match in length, and steps needs four points.
	/// </summary>
	public IEnumerator fShowHowPaint (int[] xx, int[] yy, Transform t, SpriteRenderer r, Vector3[] steps) {
		for (int i = 0; i < xx.Length; i++) {
			Griddle.gate.cellsScript[xx[i],yy[i]].fResetSprites();
		}

		r.sprite = handCrossNormal;
		float time = 1f;
		Value V = new Value();
		V.SetSpeed(steps[0], steps[1], time);
		t.localPosition = steps[0];
		Vector3 target = steps[1];
		int ii = 0;
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			t.localPosition = V.MoveTowards(t.localPosition, target);
			// While heading for steps[2], cell ii is revealed once timer reaches (1 +
			// 0.1·ii)·frameRate; for example, the third cell (ii = 2) appears at 1.2·frameRate. ii
			// keeps counting past the list, so late checks do nothing.
			if (target == steps[2] && timer >= (1f + ii * 0.1f) * Const.frameRate) {
				if (ii < xx.Length) {
					Griddle.gate.cellsScript[xx[ii],yy[ii]].fTutorailShowCell(true);
				}
				ii++;
			}
			if (timer >= 0.5f * Const.frameRate && t.localPosition == target && target == steps[0]) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx[0],yy[0]].fTutorailShowCell(true);
			}
			// Each leg switch needs both a minimum timer value and the hand sitting exactly on its
			// target. Speed is recomputed from the current position, so the next leg again takes
			// time.
			if (timer >= time * 1f * Const.frameRate && t.localPosition == target && target == steps[1]) {
				target = steps[2];
				V.SetSpeed(t.localPosition, target, time);
			}
			if (timer >= time * 2f * Const.frameRate && t.localPosition == target && target == steps[2]) {
				target = steps[3];
				V.SetSpeed(t.localPosition, target, time);
			}
			// End of cycle: jump back to the start, zero timer and ii, and reset the revealed
			// cells so the loop repeats on a fresh board.
			if (timer >= time * 2.5f * Const.frameRate && t.localPosition == target && target == steps[3]) {
				t.localPosition = steps[0];
				target = steps[1];
				V.SetSpeed(steps[0], target, time);
				timer = 0;
				ii = 0;
				for (int i = 0; i < xx.Length; i++) {
					Griddle.gate.cellsScript[xx[i],yy[i]].fResetSprites();
				}
				r.sprite = handCrossNormal;
			}
			timer++;
			yield return new WaitForSeconds(Const.timeStep);
		}
	}

	/// <summary>
	/// Fixed-position demo on one cell: a click shows it with fTutorailShowCell(true), a second
	/// click with false, then a reset. It advances one step per second of timer and restarts after
	/// 6 s. Vector3.up * 20 is the parking spot these scripts use for unused pointers.
	/// </summary>
	public IEnumerator fShowHowCross (int xx, int yy, Transform t, SpriteRenderer r, Vector3 steps) {
		Griddle.gate.cellsScript[xx,yy].fResetSprites();
		float time = 1f;
		t.localPosition = steps;
		int step = 0;
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			if (timer >= time * 1f * Const.frameRate && step == 0) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx,yy].fTutorailShowCell(true);
				step = 1;
			}
			if (timer >= time * 2f * Const.frameRate && step == 1) {
				t.localPosition = Vector3.up * 20;
				step = 2;
			}
			if (timer >= time * 3f * Const.frameRate && step == 2) {
				r.sprite = handCrossNormal;
				t.localPosition = steps;
				step = 3;
			}
			if (timer >= time * 4f * Const.frameRate && step == 3) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx,yy].fTutorailShowCell(false);
				step = 4;
			}
			if (timer >= time * 5f * Const.frameRate && step == 4) {
				t.localPosition = Vector3.up * 20;
				step = 5;
			}
			if (timer >= time * 5.5f * Const.frameRate && step == 5) {
				Griddle.gate.cellsScript[xx,yy].fResetSprites();
				step = 6;
			}
			if (timer >= time * 6f * Const.frameRate && step == 6) {
				t.localPosition = steps;
				r.sprite = handCrossNormal;
				step = 0;
				timer = 0;
			}
			timer++;
			yield return new WaitForSeconds(Const.timeStep);
		}
	}
	
	/// <summary>
	/// Like fShowHowCross, with an extra click at 7 s that resets the cell and a 9 s cycle.
	/// </summary>
	public IEnumerator fShowHowUseCanceler (int xx, int yy, Transform t, SpriteRenderer r, Vector3 steps) {
		Griddle.gate.cellsScript[xx,yy].fResetSprites();
		float time = 1f;
		t.localPosition = steps;
		int step = 0;
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			if (timer >= time * 1f * Const.frameRate && step == 0) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx,yy].fTutorailShowCell(true);
				step = 1;
			}
			if (timer >= time * 2f * Const.frameRate && step == 1) {
				t.localPosition = Vector3.up * 20;
				step = 2;
			}
			if (timer >= time * 3f * Const.frameRate && step == 2) {
				r.sprite = handCrossNormal;
				t.localPosition = steps;
				step = 3;
			}
			if (timer >= time * 4f * Const.frameRate && step == 3) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx,yy].fTutorailShowCell(false);
				step = 4;
			}
			if (timer >= time * 5f * Const.frameRate && step == 4) {
				t.localPosition = Vector3.up * 20;
				step = 5;
			}
			if (timer >= time * 6f * Const.frameRate && step == 5) {
				t.localPosition = steps;
				r.sprite = handCrossNormal;
				step = 6;
			}
			if (timer >= time * 7f * Const.frameRate && step == 6) {
				r.sprite = handCrossClicked;
				Griddle.gate.cellsScript[xx,yy].fResetSprites();
				step = 7;
			}
			if (timer >= time * 8f * Const.frameRate && step == 7) {
				t.localPosition = Vector3.up * 20;
				step = 8;
			}
			if (timer >= time * 9f * Const.frameRate && step == 8) {
				t.localPosition = steps;
				r.sprite = handCrossNormal;
				step = 0;
				timer = 0;
			}
			timer++;
			yield return new WaitForSeconds(Const.timeStep);
		}
	}

	/// <summary>
	/// Mouse drag demo. Pointer t moves from steps[0] to steps[1], marking cells [x, y[k]] with
	/// end-point numbers 1, 2, and so on. It then moves to steps[2] showing mouses[1]. At 2.75 s of
	/// timer the painting is cleared and the cycle restarts. When render is null, sprites are left
	/// alone.
	/// </summary>
	public IEnumerator fShowHowUseCancelerPC (int x, int[] y, Transform t, Vector3[] steps, SpriteRenderer render, Sprite[] mouses) {
		float time = 1f;
		Value V = new Value();
		V.SetSpeed(steps[0], steps[1], time);
		t.localPosition = steps[0];
		Vector3 target = steps[1];
		int ii = 0;
		int timer = 0;
		while (true) {
			if (Status.onPause) { yield return null; continue; }
			t.localPosition = V.MoveTowards(t.localPosition, target);
			timer++;
			// Marks are spaced time / y.Length seconds apart, cast to whole steps: with five rows,
			// one mark every 0.2·frameRate steps, so all five land within the first second.
			if (target == steps[1] && timer % (int)(time/y.Length * Const.frameRate) == 0) {
				if (ii < y.Length) {
					Griddle.gate.cellsScript[x,y[ii]].fSetEndPoint(ii + 1);
				}
				ii++;
			}
			if (timer >= (time + 0.5f) * Const.frameRate && t.localPosition == target && target == steps[1]) {
				target = steps[2];
				V.SetSpeed(t.localPosition, target, time);
				if (render != null) {
					render.sprite = mouses[1];
				}
			}
			if (timer >= (time * 2f + 0.5f + 0.25f) * Const.frameRate) {
				t.localPosition = steps[0];
				target = steps[1];
				V.SetSpeed(steps[0], target, time);
				timer = 0;
				ii = 0;
				if (render != null) {
					render.sprite = mouses[0];
				}
				// Clears painting state through GCC so the demo's marks do not carry into the next
				// cycle.
				Griddle.gate.isPaint = false;
				GCC.fClearAll();
			}
			yield return new WaitForSeconds(Const.timeStep);
		}
	}
}
