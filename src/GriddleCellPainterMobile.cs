/*
 * Mobile ICell behaviour for one GriddleCell. The mark comes from Griddle.gate.typePaint, which
 * the controller derives from the start cell, so a cell can be cycled between empty, filled and
 * crossed and repainted again. The addBonus and addMoney flags limit the bonus and money rewards
 * to one each per cell, and correct fills are also recorded in paintedTrueCells. A press starts
 * fSetStartPoint after CLICK_DELAY, and a release with no stroke started runs it at once as a tap.
 */
using UnityEngine;

public class GriddleCellPainterMobile : ICell
{
    GriddleCell griddleCell;

    /// <summary>
    /// Set once this cell has earned its bonus and never cleared here, so repainting cannot earn it
    /// twice.
    /// </summary>
    bool addBonus;
    /// <summary>
    /// Set once this cell has paid money, so a cell that is filled, cleared and filled again pays
    /// only once.
    /// </summary>
    bool addMoney;

    const int MONEY_COST = 5;

    /// <summary>
    /// Delay in seconds passed to fSetStartPoint when button 0 goes down.
    /// </summary>
    const float CLICK_DELAY = .3f;

    public GriddleCellPainterMobile(GriddleCell griddleCell)
    {
        this.griddleCell = griddleCell;
    }

    public void fLoadProgress()
    {
        griddleCell.typeCell = Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y];

        // Restored correct fills are recorded in paintedTrueCells and pay with special set to
        // false, so no special-money sprite appears on load, and addMoney blocks a second payment
        // later.
        fLetsLoad();
    }

    void fLetsLoad()
    {
        if (griddleCell.typeCell == Griddle.paint)
        {
            griddleCell.cell.enabled = true;
            griddleCell.cell.sprite = griddleCell.GDesc.Paint;

            if (griddleCell.MustPaint)
            {
                Griddle.gate.paintedTrueCells[griddleCell.X, griddleCell.Y] = Griddle.paint;
                fAddMoney(false);
            }
        }
        else
        if (griddleCell.typeCell == Griddle.cross)
        {
            griddleCell.cell.enabled = true;
            griddleCell.cell.sprite = griddleCell.GDesc.Cross;
        }
    }

    public void OnMouseOver()
    {
        // A stroke is active but button 0 is neither held nor released this frame, so the stroke
        // is cancelled.
        if (!Input.GetMouseButtonUp(0) && Griddle.gate.isPaint && !Input.GetMouseButton(0))
        {
            griddleCell.GCC.fCancelPaint();
        }

        if (Input.GetMouseButtonDown(0))
        {
            griddleCell.StopCoroutine("fSetStartPoint");
            // A press resets isCellClicked, and a release before any stroke has started sets it to
            // true below.
            Griddle.gate.isCellClicked = false;

            griddleCell.StartCoroutine(griddleCell.fSetStartPoint(true, false, CLICK_DELAY));
        }

        // A release with no stroke started is a tap: fSetStartPoint runs with no delay and its
        // second argument set to true.
        if (Input.GetMouseButtonUp(0) && !Griddle.gate.isStartPaint)
        {
            griddleCell.StopCoroutine("fSetStartPoint");
            griddleCell.StartCoroutine(griddleCell.fSetStartPoint(true, true, 0));
            Griddle.gate.isCellClicked = true;
        }
    }

    public void fLetsPaint(float timeout)
    {
        if (Griddle.gate.typePaint == Griddle.notPaint) //пустое
        {
            griddleCell.cell.enabled = false;
            griddleCell.cell.sprite = griddleCell.GDesc.Null;
        }
        else
        if (Griddle.gate.typePaint == Griddle.paint) //черное
        {
            griddleCell.cell.enabled = true;
            griddleCell.cell.sprite = griddleCell.GDesc.Paint;

            // The bonus goes to the first correct mark only: a fill on a must-fill cell here, or a
            // cross on a must-empty cell below.
            if (griddleCell.MustPaint && !addBonus)
            {
                griddleCell.GB.fAddBonusMobile();
                addBonus = true;
            }

            if (griddleCell.MustPaint)
            {
                Griddle.gate.paintedTrueCells[griddleCell.X, griddleCell.Y] = Griddle.paint;
            }
        }
        else
        if (Griddle.gate.typePaint == Griddle.cross) //крестик
        {
            griddleCell.cell.enabled = true;
            griddleCell.cell.sprite = griddleCell.GDesc.Cross;

            if (!griddleCell.MustPaint && !addBonus)
            {
                griddleCell.GB.fAddBonusMobile();
                addBonus = true;
            }
        }

        // Stored whatever typePaint is, including notPaint.
        griddleCell.typeCell = Griddle.gate.typePaint;
        Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y] = Griddle.gate.typePaint;

        // Only a correct fill pays, and fAddMoney pays at most once per cell.
        if(griddleCell.MustPaint && Griddle.gate.typePaint == Griddle.paint)
            fAddMoney();

        griddleCell.cell.color = new Color(1, 1, 1, 0);

        if (timeout >= 0)
            griddleCell.StartCoroutine(griddleCell.fShowSprite(timeout));
    }

    /// <summary>
    /// Hint path: it applies the correct mark for the cell regardless of typePaint, records it in
    /// paintedTrueCells as paint or cross, and grants the bonus if not yet earned.
    /// </summary>
    public void fLetsPaintToltip(float timeout)
    {
        if (griddleCell.MustPaint)
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Paint;

            griddleCell.typeCell = Griddle.paint;
            Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y] = Griddle.paint;
            Griddle.gate.paintedTrueCells[griddleCell.X, griddleCell.Y] = Griddle.paint;

            fAddMoney();
        }
        else
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Cross;

            griddleCell.typeCell = Griddle.cross;
            Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y] = Griddle.cross;
            Griddle.gate.paintedTrueCells[griddleCell.X, griddleCell.Y] = Griddle.cross;
        }

        griddleCell.cell.enabled = true;
        griddleCell.cell.color = new Color(1, 1, 1, 0);

        if (!addBonus)
        {
            griddleCell.GB.fAddBonusMobile();
            addBonus = true;
        }


        if (timeout >= 0)
            griddleCell.StartCoroutine(griddleCell.fShowSprite(timeout));
    }

    /// <summary>
    /// With special set to false only the sprite spawn is skipped; the SpecialMoney.fAddMoney call
    /// still happens.
    /// </summary>
    void fAddMoney(bool special = true)
    {
        if (addMoney) return;

        Griddle.gate.money += MONEY_COST;

        // This test uses paintedTrueCellsCount, where the desktop painter uses paintedCellsCount.
        if (SpecialMoney.moneyNum < SpecialMoney.moneyMax && Griddle.gate.paintedTrueCellsCount == SpecialMoney.dropList[SpecialMoney.moneyNum] && !Tutorial_Static.enable)
        {
            if (special)
            if (!Griddle_Button_Toltip.toltiped)
                griddleCell.GDesc.fSpawnSpecialMoney(griddleCell.transform.position);

            SpecialMoney.fAddMoney();
        }

        addMoney = true;
    }

    public void fCheck()
    {
        if (griddleCell.typeCell != Griddle.notPaint)
            return;

        if (Tutorial_Static.enable)
        {
            Tutorial_Static.paintedPoints++;
        }

        // Errors follow the chosen mode: filling a must-empty cell or crossing a must-fill cell.
        // Choosing empty never counts as an error, and no error sound is played here.
        if (
            ( Griddle.gate.typePaint == Griddle.paint && !griddleCell.MustPaint) ||
            (Griddle.gate.typePaint == Griddle.cross && griddleCell.MustPaint)
            )
        {
            Griddle.gate.errors++;
            griddleCell.GB.fResetBonusMobile();
        }
    }
}
