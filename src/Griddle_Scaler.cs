/*
 * Zooms the board on mobile by pinch, scroll wheel or buttons, clamping scale between GSD.minScale
 * and maxScale. It then has Griddle_Mover re-clamp the board position and updates which zoom
 * buttons are enabled.
 */
using UnityEngine;

public class Griddle_Scaler : MonoBehaviour {

	public static Griddle_Scaler gate;
	public Griddle_ScreenData GSD;
	public Griddle_Mover GM;
	public GUI_ButtonState zoomPhus;
	public GUI_ButtonState zoomMinus;
	private float zoom;

	void Awake(){
		gate = this;
	}

	void Start () {
		if (!Status.isMobile){
			Destroy (this);
			zoomPhus.gameObject.SetActive(false);
			zoomMinus.gameObject.SetActive(false);
			return;
		}
		// The starting scale becomes the minimum, so the board begins fully zoomed out.
		GSD.minScale = GSD.board.localScale.x;
		Invoke("fCheckButton", 0.5f);
	}
	
	void Update () {
		Griddle.gate.onZoomed = false;
		if (Status.onPause || Griddle.gate.finish ||Griddle.gate.isPaint || Griddle.gate.isNumberBoard || Griddle.gate.isStartPaint || !Tutorial_Static.enableZoom) return;
		if (Input.touchCount == 2) {
			Griddle.gate.onZoomed = true;
            Touch zero = Input.GetTouch(0);
            Touch one = Input.GetTouch(1);
					
            // Find the position in the previous frame of each touch.
            Vector2 zeroPrevious = zero.position - zero.deltaPosition;
            Vector2 onePrevious = one.position - one.deltaPosition;
					
            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevDelta = (zeroPrevious - onePrevious).magnitude;
            float delta = (zero.position - one.position).magnitude;

            // Spreading the fingers makes delta exceed prevDelta, so deltaDelta is negative and
            // the zoom step is positive.
            float deltaDelta = prevDelta - delta;
			
			fZoom(-deltaDelta * GSD.scaleSensivity * Time.deltaTime);
        }
		if (Input.GetAxis("Mouse ScrollWheel") != 0){
			fZoom(Input.GetAxis("Mouse ScrollWheel") * GSD.wheelSensivity);
		}
	}
	
	public void fZoom(float z){
		zoom = Mathf.Clamp(GSD.board.localScale.x + z, GSD.minScale, GSD.maxScale);
		GSD.board.localScale = new Vector3(zoom, zoom, zoom);
		GM.fRecalculate();
		fCheckButton();
	}
	
	public void fCheckButton(){
		// zoom stays 0 until the first fZoom, so until then minus is off and plus is on, given a
		// positive minScale and maxScale.
		zoomMinus.enable = Tutorial_Static.enableZoom ? zoom > GSD.minScale : false;
		zoomPhus.enable = Tutorial_Static.enableZoom ? zoom < GSD.maxScale : false;
	}
}
