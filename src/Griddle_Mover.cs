/*
 * Pans the board by dragging, on mobile only. A press records the board and pointer positions.
 * Dragging past a dead zone moves the board by the pointer offset scaled to the screen, clamped to
 * bounds that grow with zoom. It sets onMoved and isShifted, and sets cancelCellDelay while the
 * pointer is outside the dead zone.
 */
using UnityEngine;

public class Griddle_Mover : MonoBehaviour {

	public Griddle_ScreenData GSD;
	
	private Vector2 basePos;
	private Vector3 oldPos;
	private Vector3 endPos;
	private Vector3 startPos;
	
	public static bool cancelCellDelay;
	
	void Start () {
		if (!Status.isMobile){
			Destroy(this);
		}
		basePos = GSD.board.localPosition;
	}
	
	private float mod;
	void Update () {
		// Both flags are cleared each frame and set again only by this frame's input.
		Griddle.gate.onMoved = false;
		cancelCellDelay = false;
		if (fBreak()) return;
		if (Input.GetMouseButtonDown(0)){
			oldPos = GSD.board.localPosition;
			startPos = Input.mousePosition;
			Griddle.gate.isShifted = false;
		}
		if (Input.GetMouseButton(0)){
			// Once shifted, dragging continues even if the pointer returns inside the dead zone,
			// which extends 3.5% of the screen height each way from the press point.
			if (!Griddle.gate.isShifted && !fMouseOutOfDeathZone()) return;
			if (fMouseOutOfDeathZone()){
				cancelCellDelay = true;
			}
			endPos = Input.mousePosition;
			fSetPosition(endPos - startPos);
		}
	}
	
	private bool fBreak(){
		// Multi-touch input is skipped; Griddle_Scaler pinches on two touches.
		return Status.onPause || Griddle.gate.isPaint || Griddle.gate.finish || Griddle.gate.isNumberBoard || Input.touchCount > 1;
	}
	
	private bool fMouseOutOfDeathZone(){
		float cancelZone = Screen.height * 0.035f;
		return Input.mousePosition.x < (startPos.x - cancelZone) || Input.mousePosition.x > (startPos.x + cancelZone) ||
		Input.mousePosition.y < (startPos.y - cancelZone) || Input.mousePosition.y > (startPos.y + cancelZone);
	}

	
	private void fSetPosition(Vector3 newPos){
		if (Griddle.gate.isStartPaint) return;
		newPos = new Vector3(newPos.x / Screen.width * GSD.moveSensivity.x, newPos.y / Screen.height * GSD.moveSensivity.y, newPos.z);
		newPos += oldPos;
		// mod is 0 at minScale and 1 at maxScale, e.g. 0.5 at scale 2 with limits 1 and 3; at
		// minimum zoom the board stays at basePos.
		mod = (GSD.board.localScale.x - GSD.minScale) / (GSD.maxScale - GSD.minScale);
		GSD.board.localPosition = new Vector3(
		                                             Mathf.Clamp(newPos.x, basePos.x + GSD.minMoveStep.x * mod, basePos.x + GSD.maxMoveStep.x * mod), 
		                                             Mathf.Clamp(newPos.y, basePos.y + GSD.minMoveStep.y * mod, basePos.y + GSD.maxMoveStep.y * mod),
		                                             oldPos.z
		                                             );
		if (oldPos != GSD.board.localPosition) Griddle.gate.onMoved = true;
		if (oldPos != GSD.board.localPosition) Griddle.gate.isShifted = true;
	}
	
	public void fRecalculate(){
		// Re-clamps after a zoom change, since a lower zoom narrows the allowed range.
		mod = (GSD.board.localScale.x - GSD.minScale) / (GSD.maxScale - GSD.minScale);
		GSD.board.localPosition = new Vector3(
		                                      Mathf.Clamp(GSD.board.localPosition.x, basePos.x + GSD.minMoveStep.x * mod, basePos.x + GSD.maxMoveStep.x * mod), 
		                                      Mathf.Clamp(GSD.board.localPosition.y, basePos.y + GSD.minMoveStep.y * mod, basePos.y + GSD.maxMoveStep.y * mod),
		                                      oldPos.z
		                                      );
		if (oldPos != GSD.board.localPosition) Griddle.gate.onMoved = true;
		if (oldPos != GSD.board.localPosition) Griddle.gate.isShifted = true;
	}
}
