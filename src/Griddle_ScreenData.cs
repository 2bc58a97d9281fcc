/*
 * Inspector-set board transform and pan and zoom tuning read by the mover and scaler.
 */
using UnityEngine;

public class Griddle_ScreenData : MonoBehaviour {

	public Transform board;
	
	[Header("Mover")]
	public Vector2 moveSensivity;
	public Vector2 minMoveStep;
	public Vector2 maxMoveStep;
	
	[Header("Scaler")]
	public float minScale;
	public float maxScale;
	public float scaleSensivity;
	public float wheelSensivity;
}
