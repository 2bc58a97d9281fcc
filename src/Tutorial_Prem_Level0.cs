/*
 * Runs the premium tutorial slides. Start inserts an extra slide, and Update watches painting
 * progress and input to advance interactive slides. fNextSlide sets up the slide at TC.page like
 * the other slide scripts, adds per-slide animations, then increments TC.page. Because of that
 * increment, a check on page n in Update means slide n − 1 is on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Prem_Level0 : MonoBehaviour {

	public Tutorial_Data TD;
	public Tutorial_Animations TA;
	public Tutorial_Controller TC;
	public Tutorial_Settings[] TS;
	public Tutorial_Settings newTS;

	void Start () {
		// Shifts slides 9–18 up one place and puts newTS at 9; TS needs at least 20 entries, and
		// the entry previously at 19 is dropped.
		for (int i = 19; i > 9; i--) {
			TS[i] = TS[i-1];
		}
		TS[9] = newTS;
	}

	void Update () {
		// Each check advances once enough cells were painted on the slide before; page 5 waits for
		// 19 on slide 4. fNextSlide resets paintedPoints, so the next slide counts from zero.
		if (TC.page == 5 && Tutorial_Static.paintedPoints >= 19) {
			fNextSlide();
		}
		if (TC.page == 7 && Tutorial_Static.paintedPoints >= 7) {
			fNextSlide();
		}
		if (TC.page == 8 && Tutorial_Static.paintedPoints >= 1) {
			fNextSlide();
		}
		if (TC.page == 9 && Tutorial_Static.paintedPoints >= 1) {
			fNextSlide();
		}
		// Advances while both mouse buttons are held and selectedCell is 5.
		if (TC.page == 11 && Input.GetMouseButton(0) && Input.GetMouseButton(1) &&
			Tutorial_Static.selectedCell == 5) {
			fNextSlide();
		}
		if (TC.page == 12 && Tutorial_Static.paintedPoints >= 1) {
			// The bonus on cell (6,3) is applied before moving on.
			Griddle.gate.cellsScript[6,3].fUseBonusMoney();
			fNextSlide();
		}
		if (TC.page == 14 && Tutorial_Static.paintedPoints >= 4) {
			fNextSlide();
		}
		if (TC.page == 15 && Tutorial_Static.paintedPoints >= 6) {
			fNextSlide();
		}
		if (TC.page == 17 && Tutorial_Static.paintedPoints >= 8) {
			fNextSlide();
		}
		// Page 18 advances at once, so slide 17 moves on in the frame after it appears.
		if (TC.page == 18) {
			fNextSlide();
		}
	}

	public void fNextSlide () {

		// Slide 14 is never shown: a call while page is 14 sets up slide 15 and leaves page at 16.
		if (TC.page == 14) TC.page++;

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
			TD.hiders[i].SetActive(!TS[TC.page].offHider[i]);
		}

		for (int i = 0; i < TD.arrows.Length; i++) {
			TD.arrows[i].localPosition = Vector3.up * 20;
		}

		for (int i = 0; i < TD.arrowsUI.Length; i++) {
			TD.arrowsUI[i].anchoredPosition = Vector2.up * 2000;
		}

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
		TD.mouse.localPosition = Vector3.up * 20;
		TD.mouse2.localPosition = Vector3.up * 20;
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
				TA.StartCoroutine(TA.fCellBlinked());
				break;

			case 2: // 2
				// Arrows swing between the first two points of each entry, so every entry here
				// needs at least two arrowPoints.
				Vector3[] minT = new Vector3[TS[TC.page].A.Length];
				Vector3[] maxT = new Vector3[TS[TC.page].A.Length];
				for (int i = 0; i < minT.Length; i++) {
					minT[i] = TS[TC.page].A[i].arrowPoints[0];
				}
				for (int i = 0; i < maxT.Length; i++) {
					maxT[i] = TS[TC.page].A[i].arrowPoints[1];
				}
				TA.StartCoroutine(TA.fArrowAnim(TD.arrows, minT, maxT));
				break;

			case 3: // 3
				// Stops cell coroutines, including blinks from slide 1, and resets colour and
				// sprites so the board looks plain.
				for (int i = 0; i < 10; i++) {
					for (int j = 0; j < 10; j++) {
						Griddle.gate.cellsScript[i,j].StopAllCoroutines();
						Griddle.gate.cellsScript[i,j].cell.color = Color.white;
						Griddle.gate.cellsScript[i,j].fResetSprites();
					}
				}
				break;

			case 4:
				break;

			case 5:
				// Shrinks the first arrow and nudges it down from the position set above; cases 5
				// to 8 do the same.
				TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1);
				TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
				break;

			case 6:
				TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1);
				TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
				break;

			case 7:
				TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1);
				TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
				break;

			case 8:
				TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1);
				TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
				break;

			case 9:
				TD.arrows[0].localScale = new Vector3(0.6f, 0.6f, 1);
				TD.mouse2.localPosition = TS[TC.page].A[1].arrowPoints[0];
				// Mouse demo over cells [7,0] to [7,4], dragging along A[0]'s points while mouse2
				// sits at A[1]'s first point.
				TA.StartCoroutine(TA.fShowHowUseCancelerPC(7, new int[5] {0,1,2,3,4}, TD.mouse, TS[TC.page].A[0].arrowPoints,
					TD.mouseRender, TD.mouseSprites));
				break;

			case 10:
				// Ends the painting state left by the slide 9 demo.
				Griddle.gate.isPaint = false;
				TA.GCC.fClearAll();
				break;

			case 11:
				break;

			case 12:
				// Tilts the first UI arrow 45 degrees clockwise for this slide.
				TD.arrowsUI[0].eulerAngles = new Vector3(0f, 0f, -45f);
				break;

			case 13:
				break;

			case 14:
				break;

			case 15:
				break;

			case 16:
				break;

			case 17:
				Vector3[] minF = new Vector3[TS[TC.page].A.Length];
				Vector3[] maxF = new Vector3[TS[TC.page].A.Length];
				for (int i = 0; i < minF.Length; i++) {
					minF[i] = TS[TC.page].A[i].arrowPoints[0];
				}
				for (int i = 0; i < maxF.Length; i++) {
					maxF[i] = TS[TC.page].A[i].arrowPoints[1];
				}
				TA.StartCoroutine(TA.fArrowAnim(TD.arrows, minF, maxF));
				break;

			case 18:
				break;

			case 19:
				break;

			case 20:
				break;

			case 21:
				break;

			case 22:
				break;
		}

		TC.page++;
	}
}
