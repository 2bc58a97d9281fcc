/*
 * Runs a second scripted tutorial with the same slide mechanism as Tutorial_Free_Level0. Update
 * waits on the action for the current page, and fNextSlide applies TS[TC.page] and then increments
 * TC.page. The steps here cover painting cells, using a hint and opening the shop, and showing
 * slide 10 marks the tutorial done.
 */
using UnityEngine;

public class Tutorial_Free_Level1 : MonoBehaviour
{
    public Tutorial_Data TD;
    public Tutorial_Animations TA;
    public Tutorial_Controller TC;
    public Tutorial_Settings[] TS;

	public GameObject tutorialPageOfHints;
	public GUI_ButtonState hintBuyCancelButton;
	public RectTransform textField;
	public Canvas tutorCanvas;

    /// <summary>
    /// Holds the hint count recorded when slide 3 is shown; page 4 advances once LVL.gate.Hints[0]
    /// drops below it.
    /// </summary>
    private int hint;

	void Start() 
	{
	}

	void Update() 
    {
        // Page 2 needs the listed cells painted, and HintsCount runs before the slide advances.
        if (TC.page == 2 && Griddle.gate.cellsScript[6, 0].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[6, 2].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 3].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[6, 4].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 5].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[6, 6].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 7].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[6, 8].typeCell == Griddle.paint && Griddle.gate.cellsScript[6, 9].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[2, 3].typeCell == Griddle.paint && Griddle.gate.cellsScript[3, 3].typeCell == Griddle.paint && 
            Griddle.gate.cellsScript[4, 3].typeCell == Griddle.paint && Griddle.gate.cellsScript[5, 3].typeCell == Griddle.paint &&
            Griddle.gate.cellsScript[7, 3].typeCell == Griddle.paint)
        {
			Griddle_Button_Menu.gate.HintsCount ();
            fNextSlide();
        }

		if(TC.page == 4 && LVL.gate.Hints[0] < hint)
		{
            fNextSlide();
		}
		// Page 7 advances as soon as the shop object is active in the hierarchy.
		if(TC.page == 7 && TD.shop.activeInHierarchy)
		{
            fNextSlide();
		}
	}

    public void fNextSlide()
    {
        TA.StopAllCoroutines();
        TS[TC.page].fToArray();
        Tutorial_Static.okAvaliable = TS[TC.page].okAvaliable;
        Tutorial_Static.crossAvaliable = TS[TC.page].crossAvaliable;
        Tutorial_Static.avaliable = TS[TC.page].avaliable;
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
        for (int i = 0; i < TD.hiders.Length; i++)
        {
            TD.hiders[i].SetActive(!TS[TC.page].offHider[i]);
        }
        for (int i = 0; i < TD.arrows.Length; i++)
        {
            TD.arrows[i].localPosition = Vector3.up * 20f;
        }
        for (int i = 0; i < TD.arrowsUI.Length; i++)
        {
            TD.arrowsUI[i].anchoredPosition = Vector2.up * 2000f;
        }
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
        // Unlike level 0, a second UI arrow is placed here from the second arrow entry.
        if (TS[TC.page].A.Length > 1 && TS[TC.page].A[1].arrowUIPoints.Length > 0)
        {
            TD.arrowsUI[1].anchoredPosition = TS[TC.page].A[1].arrowUIPoints[0];
        }
        TD.hand.localPosition = Vector3.up * 20f;
        TD.text.text = Localizator.GetText(TS[TC.page].textKey);
        TD.ok.SetActive(TS[TC.page].okButton);
        Tutorial_Static.paintedPoints = 0;
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                Griddle.gate.cellsScript[i, j].fResetBoard();
            }
        }
        TA.StartCoroutine(TA.fBlinkBoard(array));
        switch (TC.page)
        {
            case 0:
            {
                // UI arrow rotation is not reset at the top of fNextSlide, so this 180 degree turn
                // lasts until slide 2 sets it back to 0.
                TD.arrowsUI[0].eulerAngles = new Vector3(0f, 0f, 180f);
                break;
            }
            case 1:
            {
                break;
            }
            case 2:
            {
                TD.arrowsUI[0].eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            }
            case 3:
            {
                hint = LVL.gate.Hints[0];
                // Runs after the hider loop, so it overrides this slide's offHider setting for
                // hider 1.
                TD.hiders[1].SetActive(false);
                break;
            }
            case 4:
            {
                break;
            }
            case 5:
            {
                // The first arrow entry needs at least two UI points, and clearing the text
                // afterwards replaces the localized text set above.
                TA.StartCoroutine(TA.fArrowAnim(TD.arrowsUI, TS[TC.page].A[0].arrowUIPoints[0], TS[TC.page].A[0].arrowUIPoints[1]));
                TD.text.text = string.Empty;
                tutorialPageOfHints.SetActive(true);
                break;
            }
            case 6:
            {
                // The hint page opened by slide 5 stays visible only until this slide.
                tutorialPageOfHints.SetActive(false);
                break;
            }
            case 7:
            {
                break;
            }
            case 8:
            {
                break;
            }
            case 9:
            {
                break;
            }
            case 10:
            {
                // Each time slide 10 is shown, trophy 7 gains one and tutorialDone is set.
                TrophiesController.AddStudent();
                LVL.gate.tutorialDone = true;
                break;
            }
            case 11:
            {
                break;
            }
            case 12:
            {
                break;
            }
            case 13:
            {
                break;
            }
        }
        TC.page++;
    }
}
