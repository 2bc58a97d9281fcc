/*
 * Desktop ICell behaviour for one GriddleCell: it restores saved state, starts a stroke when a
 * mouse button goes down over the cell, and marks the cell when the controller paints a line or a
 * hint is used. The mark is chosen by the cell's MustPaint flag, not by the mode the player used,
 * while fCheck compares the mode with MustPaint to count errors.
 */
using UnityEngine;

public class GriddleCellPainter : ICell
{
    GriddleCell griddleCell;

    /// <summary>
    /// Money added for each correctly filled cell.
    /// </summary>
    const int MONEY_COST = 5;

    public GriddleCellPainter(GriddleCell griddleCell)
    {
        this.griddleCell = griddleCell;
    }

    public void fLoadProgress()
    {
        // A saved notPaint value leaves the sprite untouched.
        griddleCell.typeCell = Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y];

        if (griddleCell.typeCell == Griddle.paint)
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Paint;
            griddleCell.cell.enabled = true;
        }
        if (griddleCell.typeCell == Griddle.cross)
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Cross;
            griddleCell.cell.enabled = true;
        }
    }

    public void OnMouseOver()
    {
        // The first argument is true for the button mapped to paintType[0] and false for
        // paintType[1]; because of the else-if, paintType[0] wins if both go down in the same
        // frame.
        if (Input.GetMouseButtonDown(Griddle.gate.paintType[0]))
        {
            griddleCell.StartCoroutine(griddleCell.fSetStartPoint(true, false, 0));
        }
        else
        if (Input.GetMouseButtonDown(Griddle.gate.paintType[1]))
        {
            griddleCell.StartCoroutine(griddleCell.fSetStartPoint(false, false, 0));
        }
    }

    public void fLetsPaintToltip(float timeout)
    {
        // On desktop, hints go through the same path as normal painting.
        fLetsPaint(timeout);
    }

    public void fLetsPaint(float timeout)
    {
        // A cell already marked is left alone, so it cannot earn money or a bonus again here.
        if (griddleCell.typeCell != Griddle.notPaint)
            return;

        if (griddleCell.MustPaint)
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Paint;

            griddleCell.typeCell = Griddle.paint;
            Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y] = Griddle.paint;

            Griddle.gate.money += MONEY_COST;

            // A drop fires, outside the tutorial, when paintedCellsCount equals the next dropList
            // entry; if a hint set toltiped, the sprite spawn is skipped but
            // SpecialMoney.fAddMoney still runs.
            if (SpecialMoney.moneyNum < SpecialMoney.moneyMax && Griddle.gate.paintedCellsCount == SpecialMoney.dropList[SpecialMoney.moneyNum] && !Tutorial_Static.enable)
            {
                if (!Griddle_Button_Toltip.toltiped)
                    griddleCell.GDesc.fSpawnSpecialMoney(griddleCell.transform.position);

                SpecialMoney.fAddMoney();
            }
        }
        else
        {
            griddleCell.cell.sprite = griddleCell.GDesc.Cross;

            griddleCell.typeCell = Griddle.cross;
            Griddle.gate.paintedCells[griddleCell.X, griddleCell.Y] = Griddle.cross;
        }

        griddleCell.cell.enabled = true;
        // Alpha 0 keeps the new sprite invisible; fShowSprite is started only for a timeout of 0
        // or more.
        griddleCell.cell.color = new Color(1, 1, 1, 0);

        griddleCell.GB.fAddBonus();
        if (timeout >= 0)
            griddleCell.StartCoroutine(griddleCell.fShowSprite(timeout));
    }

    public void fCheck()
    {
        if (griddleCell.typeCell != Griddle.notPaint)
            return;

        if (Tutorial_Static.enable)
        {
            // In the tutorial every newly marked cell is counted, right or wrong.
            Tutorial_Static.paintedPoints++;
        }

        // A fill on a cell that must stay empty, or a cross on a cell that must be filled, adds an
        // error, plays the error sound and calls fResetBonus.
        if (
            (!Griddle.gate.isTypeCross && !griddleCell.MustPaint) ||
            (Griddle.gate.isTypeCross && griddleCell.MustPaint)
            )
        {
            Griddle.gate.errors++;
            AudioManager.gate.PlaySound(AudioKeys.errors);

            griddleCell.GB.fResetBonus();
        }
    }
}
