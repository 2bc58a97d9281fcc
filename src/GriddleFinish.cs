/*
 * Runs the level-complete sequence. fFinish marks the level finished, saves, calls
 * GSB.fFinishCells and GSP.fFinish, and fades the music to half. After one second it enables this
 * component, so FixedUpdate slides the board to the origin and scales it toward the grid scale.
 * fEnd, timed from GA's fields, stops it and shows the Continue object.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class GriddleFinish : MonoBehaviour {

	public GriddleAnimation GA;
	public GriddleAnimationFinish GAF;
	public GriddleSaveLevel GSL;
	public GriddleSpawnBoard GSB;
	public GriddleSpawnProops GSP;
	public Griddle_ScreenData GSD;
	public Griddle_Scaler GS;
	public Transform board;
	public Transform cells;
	public Transform proops;
	public GameObject Continue;
	
	public float decrementMusick;
	
	private void Awake(){
		// Kept disabled until fFinishAnim, because FixedUpdate dereferences vMover, which is only
		// created there.
		enabled = false;
	}
	
	private void Start(){
		Debug.Log("Step 1, gameObject.name = " + gameObject.name);
	}
	
	private float speedMove;
	
	private const float ANIM_TIME = 1.0f;
	
	public void fFinish(){
		Griddle.gate.finish = true;
		GSL.fSave();
		fPrepareScaler();
		Invoke("fStartScale", 0);
		Invoke("fFinishAnim", ANIM_TIME);
		StartCoroutine(fDecrementVolume());
	}
	
	private IEnumerator fDecrementVolume () {
		float cashedMusickVolume = Options.MusicVolume;
		// Lowers the volume at decrementMusick per second until it reaches half the starting
		// level; e.g. 1.0 at 0.5 per second takes about one second, and a starting volume of 0
		// exits at once.
		while (Options.MusicVolume > cashedMusickVolume / 2){
			Options.MusicVolume -= decrementMusick * Time.deltaTime;
			yield return null;
		}
	}
	
	private void fFinishAnim(){
		enabled = true;
		GAF.fFinish();
		fPrepareMover();
		// fEnd disables the component as it nulls the movers, so FixedUpdate never runs on null
		// movers.
		Invoke("fEnd", GA.finishAnimationTime + GA.animationTimeout + GA.finishColorAnimationTime);
		AudioManager.gate.PlaySound(AudioKeys.levelWin);
	}
	
	private void fPrepareMover(){
		vMover = new ValueOfVector3 (board.localPosition, Vector3.zero, GA.finishAnimationTime);
	}
	
	private void fPrepareScaler(){
		vScaler = new ValueOfVector3 (board.localScale, Griddle.gate.girdScale, GA.finishColorAnimationTime);
	}
	
	private void fStartScale(){
		scale = true;
		GSB.fFinishCells();
		GSP.fFinish();
	}
	
	private ValueOfVector3 vMover;
	private ValueOfVector3 vScaler;
	private bool scale;
	
	private void FixedUpdate () {
		fFinishMover();
		if (scale) fFinishScaler();
	}
	
	private void fFinishMover(){
		board.localPosition = vMover.MoveTowards(board.localPosition);
	}
	
	private void fFinishScaler(){
		board.localScale = vScaler.MoveTowards(board.localScale);
	}

	private void fEnd(){
		vMover = null;
		vScaler = null;
		enabled = false;
		Continue.SetActive(true);
	}
}
