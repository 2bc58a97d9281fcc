/*
 * Sets up each slide of this level's tutorial from its Tutorial_Settings entry. The slide's grids
 * are published to Tutorial_Static, cells allowed in any grid blink, and hiders, arrows, text and
 * the OK button follow the settings. TC.page is then advanced. Slide 4 also calls
 * TrophiesController.AddStudent and sets tutorialDone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Free_Level6 : MonoBehaviour {

	public Tutorial_Data TD;
	public Tutorial_Animations TA;
	public Tutorial_Controller TC;
	public Tutorial_Settings[] TS;

	int hint;

	void Start () {
	}

	public void fNextSlide () {

		TA.StopAllCoroutines();
		TS[TC.page].fToArray();
		Tutorial_Static.okAvaliable = TS[TC.page].okAvaliable;
		Tutorial_Static.crossAvaliable = TS[TC.page].crossAvaliable;
		Tutorial_Static.avaliable = TS[TC.page].avaliable;

		// *** BOARD UPDATE DON'T TOUCH! ***
		int[,] array = new int[10,10];
		for (int x = 0; x < 10; x++) {
			for (int y = 0; y < 10; y++) {
				if (Tutorial_Static.okAvaliable[x,y] || Tutorial_Static.crossAvaliable[x,y] || Tutorial_Static.avaliable[x,y]) {
					array[x,y] = 1;
				}
			}
		}

		for (int i = 0; i < TD.hiders.Length; i++) {
			// A true offHider entry hides that hider for this slide.
			TD.hiders[i].SetActive(!TS[TC.page].offHider[i]);
		}

		for (int i = 0; i < TD.arrows.Length; i++) {
			TD.arrows[i].localPosition = Vector3.up * 20;
		}

		for (int i = 0; i < TD.arrowsUI.Length; i++) {
			TD.arrowsUI[i].anchoredPosition = Vector2.up * 2000;
		}

		// Static arrows are placed only while entries have exactly one point; the first entry with
		// none or several points stops the loop, leaving it and later arrows parked.
		for (int i = 0; i < TS[TC.page].A.Length && (TS[TC.page].A[i].arrowPoints.Length < 2 && TS[TC.page].A[i].arrowPoints.Length > 0); i++) {
			TD.arrows[i].localPosition = TS[TC.page].A[i].arrowPoints[0];
		}
		if (TS[TC.page].A.Length > 0 && TS[TC.page].A[0].arrowUIPoints.Length > 0) {
			TD.arrowsUI[0].anchoredPosition = TS[TC.page].A[0].arrowUIPoints[0];
		}

		TD.hand.localPosition = Vector3.up * 20;
		TD.text.text = Localizator.GetText(TS[TC.page].textKey);
		TD.ok.SetActive(TS[TC.page].okButton);

		Tutorial_Static.paintedPoints = 0;
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				Griddle.gate.cellsScript[i,j].fResetBoard();
			}
		}
		TA.StartCoroutine(TA.fBlinkBoard(array));

		switch (TC.page) // Slides Controller // Save A.Length value !
		{
			case 0: // 0
				break;

			case 1: // 1
				break;

			case 2: // 2
				break;

			case 3: // 3
				break;

			case 4:
				TrophiesController.AddStudent();
				LVL.gate.tutorialDone = true;
				break;

			case 5:
				break;
		}

		TC.page++;
	}
}
