/*
 * Holds the clue numbers of one row or column and judges that line against the cells
 * GameplayController exposes. Cells are indexed [row][column], so a Line-type line uses index as
 * its row and any other type uses it as its column. Initialize lays out the numbers and the
 * booster beside the grid, and Check compares painted runs with the clues, raising CanCheck both
 * here and on the controller. Boosted and CheckAvailability then test painted cells against the
 * clue sum, and EnableBoostedAnimation plays the confirmation over every cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Line : MonoBehaviour {

    /// <summary>
    /// Set by Check when the painted runs match the clues exactly; Boosted only tests the line
    /// further while this is true.
    /// </summary>
    [SerializeField]
    private bool canCheck;
    [SerializeField]
    private bool isReady;
    [SerializeField]
    private bool isDone;

    [SerializeField]
    private LineType type;
    [SerializeField]
    private int index;
    [SerializeField]
    private GameObject boosterObject;


    /// <summary>
    /// Clues in order from the start of the line; Check compares them position by position with the
    /// painted runs, so their order matters.
    /// </summary>
    [SerializeField]
    private List<Number> numbers = new List<Number>();

    public bool CanCheck
    {
        get { return canCheck; }
        set { canCheck = value; }
    }

    public bool IsReady
    {
        get { return isReady; }
        set { isReady = value; }
    }

    /// <summary>
    /// Setting true also dims every clue via Number.Done; setting false leaves their colour as it
    /// is.
    /// </summary>
    public bool IsDone
    {
        get { return isDone; }
        set { isDone = value; if (value) { for (int i = 0; i < Numbers.Count; i++) { Numbers[i].Done(); } } }
    }

    public LineType Type
    {
        get { return type; }
        set { type = value; }
    }

    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public List<Number> Numbers
    {
        get { return numbers; }
        set { numbers = value; }
    }

    public GameObject BoosterObject
    {
        get { return boosterObject; }
        set { boosterObject = value; }
    }

    public void AddNumber(Number value)
    {
        Numbers.Add(value);
    }

    /// <summary>
    /// Needs at least one number and a filled grid, since it reads Numbers[0] for sizing and the
    /// first and last cells of the line.
    /// </summary>
    public void Initialize()
    {
        Vector3 firstCell = new Vector3(0, 0, 0), lastCell= new Vector3(0, 0, 0);
        if (Type == LineType.Line)
        {
            // Row clues sit left of the first cell, one border and one cell width further out.
            firstCell = GameplayController.Instance.Cells[index][0].gameObject.transform.localPosition;
            firstCell -= new Vector3(GameplayController.Instance.BorderSize.x, 0);
            firstCell -= new Vector3(GameplayController.Instance.CellSize.x, 0);

            Vector2 numberSize = Numbers[0].GetComponent<RectTransform>().sizeDelta;

            int k = 0;
            // Clues are laid out from the last towards the first, each one number width further
            // left, so the last clue is nearest the grid; with three clues 40 wide, Numbers[2] is
            // at the anchor, Numbers[1] 40 left and Numbers[0] 80 left.
            for (int i = Numbers.Count - 1; i >= 0; i--)
            {
                Numbers[i].gameObject.transform.localPosition = firstCell - new Vector3(numberSize.x, 0) * k;
                k++;
            }

            // The booster goes one border and one cell width past the row's last cell.
            lastCell = GameplayController.Instance.Cells[index][GameplayController.Instance.ColomnsCount - 1].gameObject.transform.localPosition;
            lastCell += new Vector3(GameplayController.Instance.BorderSize.x, 0);
            lastCell += new Vector3(GameplayController.Instance.CellSize.x, 0);

            BoosterObject.transform.localPosition = lastCell;
        }
        else
        {
            // Column clues sit above the first cell and stack upward at two thirds of a number's
            // height, so numbers 30 high are 20 apart.
            firstCell = GameplayController.Instance.Cells[0][index].gameObject.transform.localPosition;
            firstCell += new Vector3(0, GameplayController.Instance.BorderSize.y);
            firstCell += new Vector3(0, GameplayController.Instance.CellSize.y);

            Vector2 numberSize = Numbers[0].GetComponent<RectTransform>().sizeDelta;

            int k = 0;
            for (int i = Numbers.Count - 1; i >= 0; i--)
            {
                Numbers[i].gameObject.transform.localPosition = firstCell + new Vector3(0, numberSize.y / 1.5f) * k;
                k++;
            }

            // The column booster sits below the last cell and uses only half the border.
            lastCell = GameplayController.Instance.Cells[GameplayController.Instance.RowsCount - 1][index].gameObject.transform.localPosition;
            lastCell -= new Vector3(0, GameplayController.Instance.BorderSize.y / 2);
            lastCell -= new Vector3(0, GameplayController.Instance.CellSize.y);

            BoosterObject.transform.localPosition = lastCell;
        }
    }

    /// <summary>
    /// Returns true only for a line not yet done whose painted runs equal the clues in count and
    /// order. Once any line sets the controller's CanCheck it stays true here, because this method
    /// only writes it while it is false.
    /// </summary>
    public bool Check()
    {
        if (!IsDone)
        {
            // Scans the line, counting consecutive painted cells and closing a run at any cell
            // that is not painted; for P P . P . P P P the runs are 2, 1, 3.
            int paintCellCount = 0;
            int beetweenCellCount = 0;
            List<int> valueList = new List<int>();

            if (Type == LineType.Line)
            {
                for (int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
                {
                    if (GameplayController.Instance.Cells[index][i].CurrentType == DrawingType.Paint)
                    {
                        paintCellCount++;
                    }
                    else
                    {
                        if (paintCellCount != 0)
                        {
                            valueList.Add(paintCellCount);
                            paintCellCount = 0;
                        }
                    }
                }

                // A run reaching the end of the line has no later unpainted cell to close it, so
                // it is added here.
                if (paintCellCount != 0)
                {
                    valueList.Add(paintCellCount);
                }
            }
            else
            {
                for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
                {
                    if (GameplayController.Instance.Cells[i][index].CurrentType == DrawingType.Paint)
                    {
                        paintCellCount++;
                    }
                    else
                    {
                        if (paintCellCount != 0)
                        {
                            valueList.Add(paintCellCount);
                            paintCellCount = 0;
                        }
                    }
                }

                if (paintCellCount != 0)
                {
                    valueList.Add(paintCellCount);
                }
            }

            // Differing run counts fail at once; equal counts still need each run to equal its
            // clue, so runs 2,1 against clues 1,2 give equalCount 0.
            if (valueList.Count == Numbers.Count)
            {
                int equalCount = 0;
                for (int i = 0; i < Numbers.Count; i++)
                {
                    if (valueList[i] == Numbers[i].CurrentValue)
                    {
                        equalCount++;
                    }
                }

                if (!GameplayController.Instance.CanCheck)
                {
                    GameplayController.Instance.CanCheck = equalCount == Numbers.Count && !IsDone;
                }

                CanCheck = equalCount == Numbers.Count && !IsDone;

                return CanCheck;
            }

            CanCheck = false;
            return false;
        }

        return false;
    }

    /// <summary>
    /// For a line that passed Check, counts painted cells that are also MustPainted and compares
    /// that with the clue total; either way the booster is hidden and IsReady records the result. A
    /// line that did not pass Check is treated as ready and returns true without touching the
    /// booster.
    /// </summary>
    public bool Boosted()
    {
        if (CanCheck)
        {
            int paintCells = 0, numbersValue = 0;
            if (Type == LineType.Line)
            {
                for (int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
                {
                    if (GameplayController.Instance.Cells[index][i].CurrentType == DrawingType.Paint
                        && GameplayController.Instance.Cells[index][i].MustPainted)
                    {
                        paintCells++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
                {
                    if (GameplayController.Instance.Cells[i][index].CurrentType == DrawingType.Paint
                        && GameplayController.Instance.Cells[i][index].MustPainted)
                    {
                        paintCells++;
                    }
                }
            }

            for (int i = 0; i < Numbers.Count; i++)
            {
                numbersValue += Numbers[i].CurrentValue;
            }

            // Clues 2 and 3 sum to 5, so five painted MustPainted cells are needed; a painted cell
            // that is not MustPainted adds nothing here.
            if (paintCells == numbersValue)
            {
                EnableBoosterObject(false);
                IsReady = true;
                return true;
            }

            EnableBoosterObject(false);
            IsReady = false;
            return false;
        }

        IsReady = true;
        return true;
    }

    /// <summary>
    /// Marks the line done when the painted cells already flagged IsDone add up to the clue total,
    /// and sets it not done otherwise.
    /// </summary>
    public void CheckAvailability()
    {
        int paintCells = 0, numbersValue = 0;
        if (Type == LineType.Line)
        {
            for (int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
            {
                if (GameplayController.Instance.Cells[index][i].CurrentType == DrawingType.Paint && 
                    GameplayController.Instance.Cells[index][i].IsDone)
                {
                    paintCells++;
                }
            }
        }
        else
        {
            for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
            {
                if (GameplayController.Instance.Cells[i][index].CurrentType == DrawingType.Paint &&
                    GameplayController.Instance.Cells[i][index].IsDone)
                {
                    paintCells++;
                }
            }
        }

        for (int i = 0; i < Numbers.Count; i++)
        {
            numbersValue += Numbers[i].CurrentValue;
        }

        if (paintCells == numbersValue)
        {
            IsDone = true;
        }
        else
        {
            IsDone = false;
        }
    }

    /// <summary>
    /// Coroutine that marks the line and all its cells done at once, so later checks skip it even
    /// before the animation ends.
    /// </summary>
    public IEnumerator EnableBoostedAnimation()
    {
        IsDone = true;

        if (Type == LineType.Line)
        {
            for (int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
            {
                GameplayController.Instance.Cells[index][i].IsDone = true;
            }
        }
        else
        {
            for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
            {
                GameplayController.Instance.Cells[i][index].IsDone = true;
            }
        }

        // After a half-second pause each cell gets the glass effect in order; cells not meant to
        // be painted are first crossed out, so each step takes 0.015 s or 0.03 s.
        yield return new WaitForSeconds(0.5f);

        if (Type == LineType.Line)
        {
            for (int i = 0; i < GameplayController.Instance.ColomnsCount; i++)
            {
                if (GameplayController.Instance.Cells[index][i].MustPainted)
                {
                    GameplayController.Instance.Cells[index][i].EnableGlassEffect();
                    yield return new WaitForSeconds(0.015f);
                }
                else
                {
                    GameplayController.Instance.Cells[index][i].CrossoutCell(true);
                    yield return new WaitForSeconds(0.015f);
                    GameplayController.Instance.Cells[index][i].EnableGlassEffect();
                    yield return new WaitForSeconds(0.015f);
                }
            }
        }
        else
        {
            for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
            {
                if (GameplayController.Instance.Cells[i][index].MustPainted)
                {
                    GameplayController.Instance.Cells[i][index].EnableGlassEffect();
                    yield return new WaitForSeconds(0.015f);
                }
                else
                {
                    GameplayController.Instance.Cells[i][index].CrossoutCell(true);
                    yield return new WaitForSeconds(0.015f);
                    GameplayController.Instance.Cells[i][index].EnableGlassEffect();
                    yield return new WaitForSeconds(0.015f);
                }
            }
        }
        yield return null;
    }
    public void EnableBoosterObject(bool value)
    {
        BoosterObject.SetActive(value);
    }

    /// <summary>
    /// Hides the booster and marks the line done, which also dims its clues.
    /// </summary>
    public void Finished()
    {
        BoosterObject.SetActive(false);
        IsDone = true;
    }
}
