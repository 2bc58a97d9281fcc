/*
 * Runs the three hints: one random cell, one whole line, or one block of cells. Each hint first
 * passes fIsHasHint, which refuses once paintedTrueCellsCount reaches controlCellsCount and opens
 * the buy window when none of that hint are left. The hint then picks its target at random among
 * the neediest choices and marks it through the cells' fLetsPaintToltip. fUseHint then spends the
 * hint, saves and refreshes the counters. The static toltiped flag tells the painters to skip the
 * special-money sprite for a drop caused by a hint.
 */
using UnityEngine;

public class Griddle_Button_Toltip : MonoBehaviour
{
    public GriddleValidation GV;
    public GameObject toltip;

    public Transform toltipPos;

    public Griddle_ShowMoney G_SM;

    /// <summary>
    /// Set by fSpawnToltip when the hinted cell matches the next special-money drop; both painters
    /// read it.
    /// </summary>
    static public bool toltiped = false;

    /// <summary>
    /// Loop counters used by fToltipLine (i) and fToltipBlock (i and j).
    /// </summary>
    int i, j;

    /// <summary>
    /// A negative timeout makes the painters skip fShowSprite for the single-cell hint.
    /// </summary>
    const float SHOW_TIMEOUT = -1f;

    bool fIsHasHint(int num)
    {
        // Once paintedTrueCellsCount reaches controlCellsCount, no hint is offered or charged.
        if (Griddle.gate.paintedTrueCellsCount >= Griddle.gate.controlCellsCount)
            return false;

        if (LVL.gate.Hints[num] > 0)
        {
            return true;
        }
        else
        {
            // With none of this type left, the buy window opens for hint type num and nothing is
            // painted.
            Griddle_Button_Menu.gate.Pause(true);
            GriddleBuyHint.gate.fSetNum(num);
            Griddle_Button_Menu.gate.ShowBuyHintsWindow(true);
            return false;
        }
    }

    void fUseHint(int num)
    {
        // The hint is spent only after its cells are painted, and shop and trophy data are saved
        // straight away.
        LVL.gate.Hints[num]--;
        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveTrophies();

        G_SM.fShowMoney();
        Griddle_Button_Menu.gate.HintsCount();

        Griddle.gate.usedHints++;

        // Validation runs after the line and block hints (num 1 and 2) but not after the
        // single-cell hint (num 0).
        if (num != 0)
            GV.fValidate();
    }

    void fSpawnToltip(int x, int y)
    {
        // Sets toltiped when paintedCellsCount + 1 equals the next drop value; for example, a
        // count of 9 with dropList[moneyNum] = 10 sets it.
        if (SpecialMoney.moneyNum < SpecialMoney.moneyMax && Griddle.gate.paintedCellsCount + 1 == SpecialMoney.dropList[SpecialMoney.moneyNum])
                toltiped = true;
        
        Griddle.gate.typePaint = Griddle.paint;
        Griddle.gate.cellsScript[x, y].fLetsPaintToltip(SHOW_TIMEOUT);
        Instantiate(toltip, toltipPos.position, Quaternion.Euler(0, 0, 0));
        Griddle_SingleToltip.gate.fStart(Griddle.gate.cellsScript[x, y].cellTransform.position,x,y);
    }

    public void fToltipOne()
    {
        if (!fIsHasHint(0))
            return;

        if (Griddle.gate.finish)
        {
            return;
        }

        int x, y;
        // Draws random coordinates until it finds a cell unpainted in paintedCells but set to
        // paint in controlCells, and leaves through break; the loop bound only decides whether the
        // search starts.
        for (int i = Griddle.gate.paintedTrueCellsCount; i < Griddle.gate.controlCellsCount; )
        {
            x = Random.Range(0, Griddle.gate.girdSize[0]);
            y = Random.Range(0, Griddle.gate.girdSize[1]);

            if (
                Griddle.gate.paintedCells[x, y] == Griddle.notPaint && 
                Griddle.gate.controlCells[x,y] == Griddle.paint
                )
            {
                fSpawnToltip(x,y);
                break;
            }
        }

        fUseHint(0);
    }

    public void fToltipLine()
    {
        if (!fIsHasHint(1))
            return;

        if (Griddle.gate.finish)
        {
            return;
        }

        int j=0;
        // need[i] ends as the cells still to fill in line i: the line's total from nums[1] minus
        // the cells already marked paint, so a total of 5 with 2 painted gives 3.
        int[] need = new int[Griddle.gate.girdSize[1]];

        for (i = 0; i < Griddle.gate.girdSize[1]; i++)
        {
            int nedToline = 0;

            for (j = 0; j < Griddle.gate.girdSize[0]; j++)
            {
                if (Griddle.gate.paintedCells[j, i] == Griddle.paint)
                    need[i]++;

                nedToline += Griddle.gate.nums[1][i][j];
            }

            need[i] = nedToline - need[i];
        }

        j = 0;
        // Picks a random line among those with the largest remaining need, breaking ties at
        // random; as in fToltipOne, the loop is left only through break.
        for (i = Griddle.gate.paintedTrueCellsCount; i < Griddle.gate.controlCellsCount; )
        {
            j = Random.Range(0, need.Length);
            if (need[j] == Mathf.Max(need))
                break;
        }

        float timeout = 0;
        // Every cell of the chosen line is hinted, with delays of 0, 0.03, 0.06 s and so on; each
        // painter decides what actually changes.
        for (i = 0; i < Griddle.gate.girdSize[0]; i++)
        {
            Griddle.gate.cellsScript[i, j].fLetsPaintToltip(timeout);
            timeout += .03f;
        }

        fUseHint(1);
    }

    public void fToltipBlock()
    {
        if (!fIsHasHint(2))
            return;

        if (Griddle.gate.finish)
        {
            return;
        }

        int x = 0, y = 0;
        // The board is split into ROWS_IN_DESK-square blocks, and integer division drops any cells
        // past the last full block.
        int[,] block = new int[Griddle.gate.girdSize[0] / Const.ROWS_IN_DESK, Griddle.gate.girdSize[1] / Const.ROWS_IN_DESK];

        for (x = 0; x < Griddle.gate.girdSize[0] / Const.ROWS_IN_DESK; x++)
        {
            for (y = 0; y < Griddle.gate.girdSize[1] / Const.ROWS_IN_DESK; y++)
            {
                int needToBlock = 0;

                for (i = 0; i < Const.ROWS_IN_DESK; i++)
                {
                    for (j = 0; j < Const.ROWS_IN_DESK; j++)
                    {
                        if (Griddle.gate.paintedCells[i + x * Const.ROWS_IN_DESK, j + y * Const.ROWS_IN_DESK] == Griddle.paint)
                            block[x, y]++;

                        if (Griddle.gate.controlCells[i + x * Const.ROWS_IN_DESK, j + y * Const.ROWS_IN_DESK] == Griddle.paint)
                            needToBlock++;
                    }
                }

                // block[x,y] becomes the cells still to fill: control cells set to paint minus
                // cells already marked paint.
                block[x, y] = needToBlock - block[x, y];
            }
        }

        // amount starts at 0, so it never drops below 0 even when every block has nothing left.
        int amount = 0;
        for (i = 0; i < Griddle.gate.girdSize[0] / Const.ROWS_IN_DESK; i++)
        {
            for (j = 0; j < Griddle.gate.girdSize[1] / Const.ROWS_IN_DESK; j++)
            {
                if (block[i, j] > amount)
                    amount = block[i, j];
            }
        }

        // Picks a random block among those whose remaining count equals amount.
        for (int k = Griddle.gate.paintedTrueCellsCount; k < Griddle.gate.controlCellsCount; )
        {
            x = Random.Range(0, Griddle.gate.girdSize[0] / Const.ROWS_IN_DESK);
            y = Random.Range(0, Griddle.gate.girdSize[1] / Const.ROWS_IN_DESK);

            if (block[x, y] == amount)
                break;
        }

        float timeout = 0f;
        // Every cell of the chosen block is hinted, each 0.02 s after the previous one.
        for (i = 0; i < Const.ROWS_IN_DESK; i++)
        {
            for (j = 0; j < Const.ROWS_IN_DESK; j++)
            {
                Griddle.gate.cellsScript[i + x * Const.ROWS_IN_DESK, j + y * Const.ROWS_IN_DESK].fLetsPaintToltip(timeout);
                timeout += .02f;
            }
        }

        fUseHint(2);
    }
}
