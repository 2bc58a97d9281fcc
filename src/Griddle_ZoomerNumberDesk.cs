/*
 * Animates the left and up transforms between their local origin and a target. fShow or fHide
 * builds a mover, enables FixedUpdate and schedules Disable after the duration plus 0.2 seconds.
 * Disable clears the movers and, after a hide, shows the renderer's borders again; fShow hides
 * them at once.
 */
using UnityEngine;

public class Griddle_ZoomerNumberDesk : MonoBehaviour {

	public float time;
	public Transform left;
	public Transform up;
	public Griddle_ZoomerNumberRenderer GZNR;
	
	private Vector3 startPosLeft;
	private Vector3 startPosUp;
	
	private const float SYNC = 0.2f;
	
	private ValueOfVector3 VOVleft;
	private ValueOfVector3 VOVup;
	
	private bool hide;
	
	private void Awake () {
		if (!Status.isMobile){
			Destroy(this);
			return;
		}
		startPosLeft = Vector3.zero;
		startPosUp = Vector3.zero;
		enabled = false;
	}
	
	public void fShow(Vector3 target, ZoomerDesk desk){
		if (desk == ZoomerDesk.LEFT){
			VOVleft = new ValueOfVector3(startPosLeft, target, time);
		}
		if (desk == ZoomerDesk.UP){
			VOVup = new ValueOfVector3(startPosUp, target, time);
		}
		enabled = true;
		// Drops a pending Disable from an earlier call so it cannot cut this animation short.
		CancelInvoke();
		Invoke("Disable", time + SYNC);
		hide = false;
		GZNR.fHide();
	}
	
	public void fHide(ZoomerDesk desk){
		if (desk == ZoomerDesk.LEFT){
			VOVleft = new ValueOfVector3(left.localPosition, startPosLeft, time);
		}
		if (desk == ZoomerDesk.UP){
			VOVup = new ValueOfVector3(up.localPosition, startPosUp, time);
		}
		enabled = true;
		CancelInvoke();
		Invoke("Disable", time + SYNC);
		hide = true;
	}
	
	private void FixedUpdate () {
		// A transform without a mover is null and is skipped.
		if (VOVleft != null){
			left.localPosition = VOVleft.MoveTowards(left.localPosition);
		}
		if (VOVup != null){
			up.localPosition = VOVup.MoveTowards(up.localPosition);
		}
	}
	
	private void Disable(){
		VOVleft = null;
		VOVup = null;
		enabled = false;
		if (hide) GZNR.fShow();
	}
}
