/*
 * Makes a zoom button act on a tap or a hold. A release within 0.15 seconds zooms one step by
 * speed, while a longer hold zooms continuously at speedMove per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Griddle_Scaler_Pointer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler{

	public float speed;
	public float speedMove;
	public Griddle_Scaler GS;
	private bool move;
	
	private const float CLICK_DELAY = 0.15f;
	
	public void OnPointerDown(PointerEventData eventData){
		if (Status.onPause || Griddle.gate.finish || Griddle.gate.isNumberBoard || !Tutorial_Static.enableZoom) return;
		Invoke("fStartMove", CLICK_DELAY);
		Griddle.gate.onZoomed = true;
	}
	
	private void fStartMove(){
		 move = true;
	}
	
	public void OnPointerUp(PointerEventData eventData){
		if (Status.onPause || Griddle.gate.finish || Griddle.gate.isNumberBoard || !Tutorial_Static.enableZoom) return;
		if (!move){
			GS.fZoom(speed);
		}
		// Cancels a pending fStartMove so a quick tap never starts continuous zoom.
		CancelInvoke();
		move = false;
		Griddle.gate.onZoomed = false;
	}
	
	void Update () {
		if (Input.GetMouseButton(0)){
			if (move) GS.fZoom(speedMove * Time.deltaTime);
		}else{
			// Also clears move when OnPointerUp returned early and ignored the release.
			move = false;
		}
	}
}
