/*
 * Hides or shows every child sprite renderer by setting its sorting order to -1 or 1. The
 * renderers are collected in Start, and the component removes itself on non-mobile platforms.
 */
using UnityEngine;

public class Griddle_ZoomerNumberRenderer : MonoBehaviour {

	private SpriteRenderer[] borders;
	
	private const int SORT_LAYER_HIDE = -1;
	private const int SORT_LAYER_SHOW = 1;

	// Use this for initialization
	void Start () {
		if (!Status.isMobile){
			Destroy(this);
			return;
		}
		borders = GetComponentsInChildren<SpriteRenderer>();
	}
	
	public void fHide(){
		for (int i = 0; i < borders.Length; i++){
			borders[i].sortingOrder = SORT_LAYER_HIDE;
		}
	}

	public void fShow(){
		for (int i = 0; i < borders.Length; i++){
			borders[i].sortingOrder = SORT_LAYER_SHOW;
		}
	}
}
