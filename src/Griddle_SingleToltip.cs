/*
 * Flies the toltip transform toward a target at six units per second. On arrival it starts the
 * cell's fShowSprite and calls fSpawnSpecialMoney when Griddle_Button_Toltip.toltiped is set. One
 * second later it validates unless finished, then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Griddle_SingleToltip : MonoBehaviour {

	public static Griddle_SingleToltip gate;
	public Transform toltip;

	private Vector3 target;
	private int X;
	private int Y;
	private const float SPEED = 6f;
	
	private void Awake(){
		gate = this;
	}

	public void fStart(Vector3 target, int x, int y){
		this.target = target;
		X = x;
		Y = y;
        AudioManager.gate.PlaySound(AudioKeys.hintFly);
	}

	// Update is called once per frame
	void Update () {
		if (toltip.position != target){
			toltip.position = Vector3.MoveTowards(toltip.position, target, Time.deltaTime * SPEED);
		}else{
			// Disabling stops Update so fDestroy starts only once; the coroutine keeps running
			// while the component is disabled.
			enabled = false;
			StartCoroutine(fDestroy());
		}
	}
	
	private const float SHOW_TIMEOUT = 0;
	private const float ANIMATION_TIME = 1.0f;
	private IEnumerator fDestroy(){
		// Runs on the cell's own script, so it continues after this object is destroyed.
		Griddle.gate.cellsScript[X, Y].StartCoroutine(Griddle.gate.cellsScript[X, Y].fShowSprite(SHOW_TIMEOUT));
		if(Griddle_Button_Toltip.toltiped)
		{
			Griddle_Desc.gate.fSpawnSpecialMoney(transform.position);
			Griddle_Button_Toltip.toltiped = false;
		}
		yield return new WaitForSeconds(ANIMATION_TIME);
		if (!Griddle.gate.finish) GriddleValidation.gate.fValidate();
		Destroy(gameObject);
	}
}
