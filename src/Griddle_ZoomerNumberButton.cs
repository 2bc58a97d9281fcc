/*
 * On mobile, this button slides a number desk out while held. A press places the target point,
 * shows the desk and sets isNumberBoard, which stops panning and zooming; a release hides the
 * desk. A polled fUpdate shows the button only while desk is past pointGui, and hides it for good
 * once the level finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Griddle_ZoomerNumberButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public Griddle_ZoomerNumberDesk GZN;
	public ZoomerDesk zoomerType;
	public Transform point;
	public Transform pointGui;
	
	public Transform desk;
	
	public Image buttonImage;
	public Button buttonButton;
	
	private bool pointerDown;
	
	private const float UPDATE_TIME = 0.2f;
	
	private const float LEFT_MARGIN = 2;
	private const float UP_MARGIN = -2;
	
	private void Awake(){
		if (!Status.isMobile){
			Destroy(gameObject);
			return;
		}
		InvokeRepeating("fUpdate", 0, UPDATE_TIME);
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		// The camera-supplied position is kept only on the desk's own axis: LEFT zeroes local y
		// and adds 2 to x, and UP zeroes x and subtracts 2 from y.
		point.position = Cameroid.gate.GetZoomerDesk(zoomerType);
		var pointPosition = point.localPosition;
		if (zoomerType == ZoomerDesk.LEFT){
			pointPosition.y = 0;
			pointPosition.x += LEFT_MARGIN;
		}
		if (zoomerType == ZoomerDesk.UP){
			pointPosition.x = 0;
			pointPosition.y += UP_MARGIN;
		}
		point.localPosition = pointPosition;
		GZN.fShow(point.localPosition, zoomerType);
		Griddle.gate.isNumberBoard = true;
	}
	
	private void fUpdate(){
		if(Griddle.gate.finish){
			fEnableButton(false);
			CancelInvoke("fUpdate");
		}else{
			if (!Griddle.gate.isNumberBoard){
				if (fIsDeskHided(zoomerType)){
					fEnableButton(true);
				}else{
					fEnableButton(false);
				}
			}
		}
	}
	
	private bool fIsDeskHided(ZoomerDesk zoomerType){
		if (zoomerType == ZoomerDesk.LEFT){
			return desk.position.x < pointGui.position.x;
		}else{
			// Any type other than LEFT uses the vertical test.
			return desk.position.y > pointGui.position.y;
		}
	}
	
	private void fEnableButton(bool active){
		buttonImage.enabled = active;
		buttonButton.interactable = active;		
	}
            
    public void OnPointerUp(PointerEventData eventData){
		GZN.fHide(zoomerType);
		Griddle.gate.isNumberBoard = false;
	}
}
