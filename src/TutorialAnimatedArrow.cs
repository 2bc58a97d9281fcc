/*
 * Pulses a tutorial arrow forever: each frame the transform's scale and the image colour step
 * toward a target at a fixed rate per second. Once one lands exactly on its target, that target
 * flips between its min and max, so scale and colour bounce independently.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialAnimatedArrow : MonoBehaviour {
	public Transform thisTransform;
	public Vector3 minScale;
	public Vector3 maxScale;
	public float speedScale;
	private Vector3 targetScale;
	public Image sprite;
	public Color minAlpha;
	public Color maxAlpha;
	public float speedAlpha;
	private Color targetAlpha;

	void Start () {
		targetScale = minScale;
		targetAlpha = minAlpha;
	}

	void Update () {
		if (thisTransform.localScale != targetScale) {
			thisTransform.localScale = Vector3.MoveTowards(thisTransform.localScale, targetScale, speedScale * Time.deltaTime);
		} else {
			fFlipScale();
		}
		if (sprite.color != targetAlpha) {
			// Colour is stepped as a Vector4, so all four channels move toward the target, not
			// only alpha.
			sprite.color = Vector4.MoveTowards(sprite.color, targetAlpha, speedAlpha * Time.deltaTime);
		} else {
			fFlipAlpha();
		}
	}

	void fFlipScale () {
		targetScale = targetScale == maxScale ? minScale : maxScale;
	}

	void fFlipAlpha () {
		targetAlpha = targetAlpha == maxAlpha ? minAlpha : maxAlpha;
	} 
}
