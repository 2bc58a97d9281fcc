/*
 * Decides whether the tutorial runs for the selected pack and level, and steers it. Start picks
 * which slide script is enabled and how many slides exist; fNextSlide hands each advance to that
 * script; fTutorialEnd tears down the overlay and resets the grid. The slide index lives in one of
 * three static counters chosen by pack and level, so it outlives this object. Each slide script
 * increments it after showing a slide.
 */
using UnityEngine;

public class Tutorial_Controller : MonoBehaviour {

	public Tutorial_Animations TA;
	public Tutorial_Data TD;

	public	int maxPage;
	public	static int getPage2;
	public	static int getPage3;
	public	string type;

	public Tutorial_Free_Level0 TFL0;
	public Tutorial_Free_Level1 TFL1;
	public Tutorial_Free_Level6 TFL6;

	public Tutorial_Prem_Level0 TPL0;

	public GameObject closeWindow;

	/// <summary>
	/// Pack 0 level 0 uses getPage, pack 0 level 1 uses getPage2, and pack 1 level 0 uses getPage3;
	/// any other combination reads 100 and ignores writes.
	/// </summary>
	public int page {
		get {
			if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 0) return getPage;
			if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 1) return getPage2;
			if (LVL.gate.PackSelect == 1 && LVL.gate.LevelSelect == 0) return getPage3;
			return 100;
		}

		set {
			if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 0) getPage = value;
			if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 1) getPage2 = value;
			if (LVL.gate.PackSelect == 1 && LVL.gate.LevelSelect == 0) getPage3 = value;
		}
	}
	public static int getPage = 0;

	void Start () {
		// Mobile uses the free slide set with 23 pages, other platforms the premium set with 21;
		// Start later lowers this to 11 or 3 when TFL1 or TFL6 is enabled.
		if (Status.isMobile) {
			type = "free";
			maxPage = 23;
		}
		if (!Status.isMobile) {
			type = "prem";
			maxPage = 21;
		}

		// A finished tutorial restarts from page 0 only on pack 0 level 0; anywhere else the
		// overlay closes at once.
		if (LVL.gate.tutorialDone) {
			if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 0) {
				getPage = 0;
				getPage2 = 0;
				getPage3 = 0;
			} else { fClose(); return; }
		}

		// maxPage is still 23 or 21 here. Past it, the tutorial closes, except on pack 0 level 0,
		// or on pack 0 level 1 and pack 1 level 0 while the tutorial is unfinished.
		if (page >= maxPage && !(LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 0 ||
								(!LVL.gate.tutorialDone && LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 1) ||
								(!LVL.gate.tutorialDone && LVL.gate.PackSelect == 1 && LVL.gate.LevelSelect == 0))) {
			fClose(); return;
		}
		// A first-level board that already has painted cells skips the tutorial.
		if (LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 0 && page == 0 && Griddle.gate.paintedCellsCount > 0) {
			fClose(); return;
		}
		if (LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 1) {
			fClose(); return;
		}

		Tutorial_Static.enable = true;
		TFL0.enabled = type != "prem" && LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 0 ? true : false;
		TFL1.enabled = LVL.gate.LevelSelect == 1 && LVL.gate.PackSelect == 0 ? true : false;
		TFL6.enabled = LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 1 ? true : false;
		TPL0.enabled = type == "prem" && LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 0 ? true : false;
		if (TFL1.enabled) maxPage = 11;
		if (TFL6.enabled) maxPage = 3;
		// On the first slide of pack 0 level 0, only the skip prompt appears; nothing starts until
		// fTutorialStart is called.
		if (LVL.gate.LevelSelect == 0 && LVL.gate.PackSelect == 0 && page == 0) {
			TD.tutorialUI.SetActive(false);
			TD.tutorialSkiper.SetActive(true);
			return;
		} else {
			if (!LVL.gate.tutorialDone) {
				fTutorialStart();
			}
		}

		Tutorial_Static.paintedPoints = 0;
		Tutorial_Static.enableZoom = false;
	}

	void fClose () {
		fTutorialEnd();
		Tutorial_Static.enable = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears pause, marks the tutorial unfinished and saves, then shows the overlay and the first
	/// slide.
	/// </summary>
	public void fTutorialStart () {
		Status.onPause = false;
		LVL.gate.tutorialDone = false;
		ProfilerSaver.SaveShop();
		ProfilerSaver.SaveFile();
		TD.tutorialUI.SetActive(true);
		TD.tutorialSprites.SetActive(true);
		TD.tutorialSkiper.SetActive(false);
		Tutorial_Static.enable = true;
		fNextSlide();
	}

	public void fNextSlide () {
		// Reaching maxPage ends the tutorial instead of asking a slide script for another slide.
		if (page >= maxPage) {
			fTutorialEnd();
			return;
		}
		if (TFL0.enabled) {
			TFL0.fNextSlide();
		}
		if (TFL1.enabled) {
			TFL1.fNextSlide();
		}
		if (TFL6.enabled) {
			TFL6.fNextSlide();
		}
		if (TPL0.enabled) {
			TPL0.fNextSlide();
		}
	}

	/// <summary>
	/// Sets every ok and cross cell back to allowed, stops animation and cell coroutines, resets
	/// the board, hides the overlay and disables this component.
	/// </summary>
	public void fTutorialEnd () {
		TA.StopAllCoroutines();
		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j++) {
				Tutorial_Static.okAvaliable[i,j] = true;
				Tutorial_Static.crossAvaliable[i,j] = true;
				Griddle.gate.cellsScript[i,j].StopAllCoroutines();
				Griddle.gate.cellsScript[i,j].fResetBoard();
			}
		}
		for (int i = 0; i < TD.hiders.Length; i++) {
			TD.hiders[i].SetActive(false);
		}
		TD.tutorialUI.SetActive(false);
		TD.tutorialSprites.SetActive(false);
		TD.tutorialSpritesUI.SetActive(false);
		TD.tutorialSkiper.SetActive(false);
		Tutorial_Static.enable = false;
		// Pack 0 level 1 keeps counting pages across ends; every other case starts over at 0.
		if (LVL.gate.PackSelect == 0 && LVL.gate.LevelSelect == 1) {
			page++;
		} else {
			page = 0;
		}
		this.enabled = false;
	}

	public void fShowCloseWindow () {
		Status.onPause = true;
		closeWindow.SetActive(true);
	}

	public void fHideCloseWindow () {
		Status.onPause = false;
		closeWindow.SetActive(false);
	}

	public void fTutorialClose () {
		fHideCloseWindow();
		LVL.gate.tutorialDone = true;
		// page is set to 1 before fTutorialEnd, which then makes it 2 on pack 0 level 1 and 0
		// elsewhere.
		page = 1;
		ProfilerSaver.SaveShop();
		ProfilerSaver.SaveFile();
		fTutorialEnd();
	}

	void OnDestroy () {
		// page points one past the slide on screen, because slide scripts increment it after
		// setup; stepping back saves the slide being shown.
		if (page > 0) page--;
		ProfilerSaver.SaveTutorial();
		ProfilerSaver.SaveFile();
	}
}
