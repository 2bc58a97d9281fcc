/*
 * Runs a scripted tutorial on a 10 by 10 board. Each frame, Update checks cell states for the
 * current page number and calls fNextSlide once the player has done what the slide asked.
 * fNextSlide applies TS[TC.page] to the shared Tutorial_Static masks, overlays, arrows, text and
 * OK button, resets every cell, starts that slide's animations on TA and then increments TC.page.
 * So once slide k is shown, TC.page is k+1, and the page 6 check waits on the action that slide 5
 * set up.
 */
using UnityEngine;

public class Tutorial_Free_Level0 : MonoBehaviour
{
    public Tutorial_Data TD;
    public Tutorial_Animations TA;
    public Tutorial_Controller TC;
    public Tutorial_Settings[] TS;

	void Start() 
	{
	}
	
	/// <summary>
	/// The checks run in order within one frame, so a page raised by one check is tested again by
	/// later checks in that same frame; pages with no check here are never advanced by Update.
	/// </summary>
	void Update() 
	{
        // Page 6 needs every cell from [5,0] to [5,9] painted, the same cells that slide 4's hand
        // demonstration paints.
        if (TC.page == 6 && Griddle.gate.cellsScript[5, 0].typeCell == Griddle.paint && 
            Griddle.gate.cellsScript[5, 1].typeCell == Griddle.paint && Griddle.gate.cellsScript[5, 2].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[5, 3].typeCell == Griddle.paint && Griddle.gate.cellsScript[5, 4].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[5, 5].typeCell == Griddle.paint && Griddle.gate.cellsScript[5, 6].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[5, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[5, 8].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[5, 9].typeCell == Griddle.paint)
        {
            fNextSlide();

        }
        if (TC.page == 8 && Griddle.gate.cellsScript[6, 0].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 1].typeCell == Griddle.paint)
        {
            fNextSlide();

        }
        // Page 10 needs cell [6,2] crossed rather than painted.
        if (TC.page == 10 && Griddle.gate.cellsScript[6, 2].typeCell == Griddle.cross)
        {
            fNextSlide();

        }
        if (TC.page == 11 && Griddle.gate.cellsScript[6, 3].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 4].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 5].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 6].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 8].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 9].typeCell == Griddle.paint)
        {
            fNextSlide();

        }
        // Page 13 needs at least one painted point since the last slide and cell [7,2] back to
        // notPaint.
        if (TC.page == 13 && Tutorial_Static.paintedPoints > 0 && Griddle.gate.cellsScript[7, 2].typeCell == Griddle.notPaint)
        {
            fNextSlide();

        }
        // fNextSlide sets paintedPoints to 0, which keeps this check from firing in the same frame
        // in which page 13's check advanced. Cell [8,2] has its bonus used before the slide
        // advances.
        if (TC.page == 14 && Tutorial_Static.paintedPoints >= 1)
        {
            Griddle.gate.cellsScript[8, 2].fUseBonusMoney();
            fNextSlide();

        }
        // Pages 16 and 17 need specific cells with second index 7 and 6 painted, and page 19 needs
        // eight cells with second index 0 crossed, skipping first indices 5 and 6.
        if (TC.page == 16 && Griddle.gate.cellsScript[1, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[2, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[3, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[4, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[7, 7].typeCell == Griddle.paint && Griddle.gate.cellsScript[8, 7].typeCell == Griddle.paint)
        {
            fNextSlide();

        }
        if (TC.page == 17 && Griddle.gate.cellsScript[2, 6].typeCell == Griddle.paint && Griddle.gate.cellsScript[3, 6].typeCell == Griddle.paint && Griddle.gate.cellsScript[3, 8].typeCell == Griddle.paint && Griddle.gate.cellsScript[4, 6].typeCell == Griddle.paint && Griddle.gate.cellsScript[4, 8].typeCell == Griddle.paint && Griddle.gate.cellsScript[7, 6].typeCell == Griddle.paint)
        {
            fNextSlide();

        }
        if (TC.page == 19 && Griddle.gate.cellsScript[0, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[1, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[2, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[3, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[4, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[7, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[8, 0].typeCell == Griddle.cross && Griddle.gate.cellsScript[9, 0].typeCell == Griddle.cross)
        {
            fNextSlide();

        }
        // Page 20 advances on the first frame it is reached, with no player action.
        if (TC.page == 20)
        {
            fNextSlide();

        }
    }

    public void fNextSlide()
    {
        // Stops the previous slide's animations before this slide starts its own.
        TA.StopAllCoroutines();
        TS[TC.page].fToArray();
        Tutorial_Static.okAvaliable = TS[TC.page].okAvaliable;
        Tutorial_Static.crossAvaliable = TS[TC.page].crossAvaliable;
        Tutorial_Static.avaliable = TS[TC.page].avaliable;
        // Marks with 1 each cell that any of the three masks allows, and fBlinkBoard receives this
        // grid.
        int[,] array = new int[10, 10];
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                if (Tutorial_Static.okAvaliable[i, j] || Tutorial_Static.crossAvaliable[i, j] || Tutorial_Static.avaliable[i, j])
                {
                    array[i, j] = 1;
                }
            }
        }
        // offHider must have at least as many entries as TD.hiders, and a true entry hides that
        // hider.
        for (int i = 0; i < TD.hiders.Length; i++)
        {
            TD.hiders[i].SetActive(!TS[TC.page].offHider[i]);
        }
        // Every arrow, UI arrow and the hand is first moved to a fixed parking position, so only
        // the ones this slide places end up anywhere else.
        for (int i = 0; i < TD.arrows.Length; i++)
        {
            TD.arrows[i].localPosition = Vector3.up * 20f;
        }
        for (int i = 0; i < TD.arrowsUI.Length; i++)
        {
            TD.arrowsUI[i].anchoredPosition = Vector2.up * 2000f;
        }
        // An arrow entry with exactly one point is placed at that point; entries with two points
        // stay parked unless the switch animates them between point 0 and point 1.
        for (int i = 0; i < TS[TC.page].A.Length; i++)
        {
            if (TS[TC.page].A[i].arrowPoints.Length < 2 && TS[TC.page].A[i].arrowPoints.Length > 0)
            {
                TD.arrows[i].localPosition = TS[TC.page].A[i].arrowPoints[0];
            }
        }
        if (TS[TC.page].A.Length > 0 && TS[TC.page].A[0].arrowUIPoints.Length > 0)
        {
            TD.arrowsUI[0].anchoredPosition = TS[TC.page].A[0].arrowUIPoints[0];
        }
        TD.hand.localPosition = Vector3.up * 20f;
        TD.text.text = Localizator.GetText(TS[TC.page].textKey);
        TD.ok.SetActive(TS[TC.page].okButton);
        // Clears the painted-point counter that pages 13 and 14 check.
        Tutorial_Static.paintedPoints = 0;
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                Griddle.gate.cellsScript[i, j].fResetBoard();
            }
        }
        TA.StartCoroutine(TA.fBlinkBoard(array));
        // Uses the index before the increment, so each case handles the slide just configured.
        switch (TC.page)
        {
            case 0:
            {
                break;
            }
            case 1:
            {
                TA.StartCoroutine(TA.fCellBlinked());
                break;
            }
            case 2:
            {
                // Every arrow entry on this slide needs at least two points, and each arrow moves
                // between its point 0 and its point 1.
                Vector3[] minT = new Vector3[TS[TC.page].A.Length];
                Vector3[] maxT = new Vector3[TS[TC.page].A.Length];
                for (int i = 0; i < minT.Length; i++)
                {
                    minT[i] = TS[TC.page].A[i].arrowPoints[0];
                }
                for (int i = 0; i < maxT.Length; i++)
                {
                    maxT[i] = TS[TC.page].A[i].arrowPoints[1];
                }
                TA.StartCoroutine(TA.fArrowAnim(TD.arrows, minT, maxT));
                break;
            }
            case 3:
            {
                // Stops every cell's coroutines, sets each cell's color to white and resets its
                // sprites, clearing cell effects still running from earlier slides.
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        Griddle.gate.cellsScript[i, j].StopAllCoroutines();
                        Griddle.gate.cellsScript[i, j].cell.color = Color.white;
                        Griddle.gate.cellsScript[i, j].fResetSprites();
                    }
                }
                // The nudge comes after the position loop, so it moves the configured point 0.15
                // down; because the loop resets positions on every call, the nudge never adds up
                // across slides.
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                break;
            }
            case 4:
            {
                // Demonstrates painting cells [5,0] to [5,9] with the hand; page 6 then checks
                // these same cells.
                TA.StartCoroutine(TA.fShowHowPaint(new[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, TD.hand, TD.hand.GetComponent<SpriteRenderer>(), TS[TC.page].A[0].arrowPoints));
                break;
            }
            case 5:
            {
                for (int i = 0; i < 10; i++)
                {
                    Griddle.gate.cellsScript[5, i].StopAllCoroutines();
                    Griddle.gate.cellsScript[5, i].fResetSprites();
                }
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                break;
            }
            case 6:
            {
                // Scale, unlike position, is not reset at the top of fNextSlide, so 0.35 stays
                // through slides 6 to 10 until slide 11 sets 0.6.
                TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1f);
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                break;
            }
            case 7:
            {
                TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1f);
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                break;
            }
            case 8:
            {
                TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1f);
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                // Demonstrates crossing cell [6,2], which page 10 later checks.
                TA.StartCoroutine(TA.fShowHowCross(6, 2, TD.hand, TD.hand.GetComponent<SpriteRenderer>(), new Vector3(0.87f, -0.435f, 0f)));
                break;
            }
            case 9:
            {
                TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1f);
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                Griddle.gate.cellsScript[6, 2].StopAllCoroutines();
                Griddle.gate.cellsScript[6, 2].fResetSprites();
                break;
            }
            case 10:
            {
                TD.arrows[0].localScale = new Vector3(0.35f, 0.35f, 1f);
                TD.arrows[0].localPosition += new Vector3(0f, -0.15f, 0f);
                break;
            }
            case 11:
            {
                TD.arrows[0].localScale = new Vector3(0.6f, 0.6f, 1f);
                // Demonstrates the canceler on cell [7,2], which page 13 later checks for
                // notPaint.
                TA.StartCoroutine(TA.fShowHowUseCanceler(7, 2, TD.hand, TD.hand.GetComponent<SpriteRenderer>(), new Vector3(1.06f, -0.435f, 0f)));
                break;
            }
            case 12:
            {
                Griddle.gate.cellsScript[7, 2].fResetSprites();
                TA.GCP.fOnExit();
                Griddle.gate.isPaint = false;
                TA.GCC.fClearAll();
                break;
            }
            case 13:
            {
                break;
            }
            case 14:
            {
                break;
            }
            case 15:
            {
                break;
            }
            case 16:
            {
                break;
            }
            case 17:
            {
                break;
            }
            case 18:
            {
                break;
            }
            case 19:
            {
                Vector3[] minT = new Vector3[TS[TC.page].A.Length];
                Vector3[] maxT = new Vector3[TS[TC.page].A.Length];
                for (int i = 0; i < minT.Length; i++)
                {
                    minT[i] = TS[TC.page].A[i].arrowPoints[0];
                }
                for (int i = 0; i < maxT.Length; i++)
                {
                    maxT[i] = TS[TC.page].A[i].arrowPoints[1];
                }
                TA.StartCoroutine(TA.fArrowAnim(TD.arrows, minT, maxT));
                break;
            }
            case 20:
            {
                break;
            }
            case 21:
            {
                break;
            }
        }
        // Incremented last, so Update's next check waits on the action this slide asked for.
        TC.page++;
    }
}
