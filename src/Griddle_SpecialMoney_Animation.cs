/*
 * Flies a coin to the menu's end position at 6 units per second, plays a sound on start and
 * destroys itself on arrival. On mobile it also starts shrinking and fading its particles after
 * 0.75 s, and is destroyed at zero scale if it has not arrived first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Griddle_SpecialMoney_Animation : MonoBehaviour {

	public Transform money;
	public Transform endPos;

	public ParticleSystem p;

    private const float SPEED = 6F;

	void Start () {
		endPos = Griddle_Button_Menu.gate.endPos;
		AudioManager.gate.PlaySound(AudioKeys.coinFly);
        if (Status.isMobile) { // FADE EFFECT
            StartCoroutine(fFade());
        }
	}

    IEnumerator fFade() {
        yield return new WaitForSeconds(0.75F);
        while (this.transform.localScale.x > 0F) {
            // Scale drops 0.04 a step, so a scale of 1 empties in about 25 steps while particle
            // alpha falls 0.08 each step.
            this.transform.localScale -= new Vector3(0.04F, 0.04F, 0.04F);
            p.startColor            -= new Color    (     0F,     0F,     0F, 0.08F);
            yield return new WaitForSeconds(Const.timeStep);
        }
        Destroy(this.gameObject);
    }

	void Update () {
		if (money.position != endPos.position) {
            money.position = Vector3.MoveTowards(money.position, endPos.position, Time.deltaTime * SPEED);
		} else {
			Destroy(this.gameObject);
		}
	}

}
