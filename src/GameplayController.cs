/*
 * Runs the cells board: builds the cells and their row and column clues from the level file,
 * collects a mouse stroke along one row or column and applies it on release, confirms finished
 * lines, and finishes the level when every cell is right. Cells are indexed [row][column]; in the
 * level file x is the column and y the row, as on the Griddle board.
 * Each Line is made here as a new GameObject under GridMainObject at its origin, with
 * AddComponent<Line>(), its Type and Index, an empty "Booster" child as its BoosterObject, and its
 * Numbers made from the number prefab as its children; Line.Initialize places them in the same
 * local space as the cells.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each cell of the stroke joins the paint stack through AddToPaintStack, which sets the shared
/// Drawing flag. Update watches for either mouse button's release and then starts DrawPaintStack,
/// which applies CurrentDrawingType to the stacked cells in stroke order and clears the stroke
/// state. After that it either finishes the level or confirms lines and saves progress. Other
/// scripts reach the board through the static Instance, which each Awake overwrites.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static GameplayController Instance;

    [SerializeField]
    private GameObject cellPrefab;
    [SerializeField]
    private GameObject numberPrefab;
    [SerializeField]
    private Finish finishWindow;

    public GameObject GridMainObject;
    public Vector2 CellSize;
    public Vector2 BorderSize;

    public Cell[][] Cells;
    public int RowsCount;
    public int ColomnsCount;

    public bool Drawing;
    public bool DrawingCoroutineActive;
    public DrawingType CurrentDrawingType;
    public Vector2 CurrentIndex;
    public bool CanCheck;

    public bool UseHint;
    public Hint CurrentHint;
    public int HintsUseCount;

    public bool IsFinish;
    public DateTime StartPlayTime;

    private List<Line> lines = new List<Line>();
    private List<Cell> paintStack = new List<Cell>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        XmlDocument doc = LoadDocument(LVL.gate.LevelWay);
        // gird0 holds the column count and gird1 the row count.
        ColomnsCount = Convert.ToInt32(doc.SelectSingleNode("gLevel/settings/gird0").InnerText);
        RowsCount = Convert.ToInt32(doc.SelectSingleNode("gLevel/settings/gird1").InnerText);

        Cells = new Cell[RowsCount][];
        for (int i = 0; i < RowsCount; i++)
        {
            Cells[i] = new Cell[ColomnsCount];
            for (int j = 0; j < ColomnsCount; j++)
            {
                GameObject temp = Instantiate(cellPrefab);
                temp.name = i + "_" + j;
                temp.transform.SetParent(GridMainObject.transform, false);
                // The integer division adds one BorderSize after each full group of
                // Const.ROWS_IN_DESK columns or rows; rows go down as negative y.
                temp.transform.localPosition = new Vector3(CellSize.x * j + BorderSize.x * (j / Const.ROWS_IN_DESK),
                    -(CellSize.y * i + BorderSize.y * (i / Const.ROWS_IN_DESK)));

                Cell cell = temp.GetComponent<Cell>();
                cell.Index = new Vector2(i, j);
                // A cell's node is named x{column}y{row}; SelectSingleNode gives null for a
                // missing node, so the line throws.
                cell.MustPainted = Convert.ToInt32(doc.SelectSingleNode("gLevel/UnColor_True/x" + j + "y" + i).InnerText) == Griddle.paint;
                int argb = Convert.ToInt32(doc.SelectSingleNode("gLevel/UnColor_False/x" + j + "y" + i).InnerText);
                // The int packs alpha, red, green, blue from high byte to low, and each byte cast
                // keeps the low 8 bits: 0x80FF0000 (negative as an int) gives red 255, green 0,
                // blue 0, alpha 128.
                cell.CurrentColor = new Color32((byte)(argb >> 16), (byte)(argb >> 8), (byte)argb, (byte)(argb >> 24));
                Cells[i][j] = cell;
            }
        }

        // Rows are added first, then columns, so lines holds row 0 to RowsCount-1 followed by the
        // columns.
        for (int i = 0; i < RowsCount; i++)
        {
            lines.Add(CreateLine(LineType.Line, i));
        }
        for (int j = 0; j < ColomnsCount; j++)
        {
            lines.Add(CreateLine(LineType.Column, j));
        }

        StartPlayTime = DateTime.Now;

        // Progress loads only after every cell and line exists, and the lines check their
        // availability after it.
        ProfilerLevelProgress.LoadProgress();
        for (int i = 0; i < lines.Count; i++)
        {
            lines[i].CheckAvailability();
        }
    }

    private void Update()
    {
        // DrawingCoroutineActive keeps a second release from starting another pass while one is
        // still applying cells.
        if (Drawing && !DrawingCoroutineActive && (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)))
        {
            StartCoroutine(DrawPaintStack());
        }
    }

    private XmlDocument LoadDocument(string path)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, the level file's external DTDs and entities are not fetched.
        doc.XmlResolver = null;
        // When a Resources/Levels folder sits beside the data folder, the level is read from disk
        // as path + ".xml"; otherwise it comes from the built Resources as a TextAsset.
        if (Directory.Exists(Application.dataPath + "/../Resources/Levels"))
        {
            doc.Load(Application.dataPath + "/../Resources/" + path + ".xml");
        }
        else
        {
            var ta = (TextAsset)Resources.Load(path);
            doc.LoadXml(ta.text);
        }
        return doc;
    }

    private Line CreateLine(LineType type, int index)
    {
        GameObject lineObject = new GameObject((type == LineType.Line ? "Row_" : "Column_") + index);
        lineObject.transform.SetParent(GridMainObject.transform, false);
        Line line = lineObject.AddComponent<Line>();
        line.Type = type;
        line.Index = index;
        line.BoosterObject = new GameObject("Booster");
        line.BoosterObject.transform.SetParent(lineObject.transform, false);

        // The runs of must-paint cells, left to right along a row and top to bottom along a column;
        // a line with no run gets one 0.
        int count = (type == LineType.Line) ? ColomnsCount : RowsCount;
        int run = 0;
        // The loop runs one step past the end so that a run touching the end is still flushed. For
        // must-paint cells 1,1,0,1,0 it adds 2 at i=2 and 1 at i=4, and nothing at i=5.
        for (int i = 0; i <= count; i++)
        {
            if (i < count && (type == LineType.Line ? Cells[index][i] : Cells[i][index]).MustPainted)
            {
                run++;
            }
            else if (run != 0 || (i == count && line.Numbers.Count == 0))
            {
                GameObject temp = Instantiate(numberPrefab);
                temp.transform.SetParent(lineObject.transform, false);
                Number number = temp.GetComponent<Number>();
                number.CurrentValue = run;
                line.AddNumber(number);
                run = 0;
            }
        }

        // Initialize runs only after all the numbers have been added.
        line.Initialize();
        return line;
    }

    public void AddToPaintStack(Cell cell)
    {
        // Drawing is set even when the cell is already stacked, but a cell joins the stack only
        // once, and SetNumber gets its 1-based place.
        Drawing = true;
        if (cell.IsDrawing)
            return;

        cell.IsDrawing = true;
        paintStack.Add(cell);
        cell.SetNumber(paintStack.Count);
    }

    public void ResetPaintStack()
    {
        for (int i = 0; i < paintStack.Count; i++)
        {
            paintStack[i].IsDrawing = false;
            paintStack[i].ResetCell(false);
        }
        paintStack.Clear();
    }

    private IEnumerator DrawPaintStack()
    {
        DrawingCoroutineActive = true;

        // Cells are applied in stroke order, 0.015 s apart, so a 10-cell stroke takes about 0.15
        // s; None cleans the cell.
        for (int i = 0; i < paintStack.Count; i++)
        {
            if (CurrentDrawingType == DrawingType.Paint)
                paintStack[i].PaintCell();
            else if (CurrentDrawingType == DrawingType.Cross)
                paintStack[i].CrossoutCell();
            else
                paintStack[i].CleanCell();

            yield return new WaitForSeconds(0.015f);
        }

        // The stroke state is cleared before the checks, so a new stroke can begin while the level
        // is being finished.
        ResetPaintStack();
        Drawing = false;
        CurrentDrawingType = DrawingType.None;
        DrawingCoroutineActive = false;

        // On a finished board, neither CheckLines nor SaveProgress runs.
        if (CheckCells())
        {
            IsFinish = true;
            FinishedLevel();
        }
        else
        {
            CheckLines();
            ProfilerLevelProgress.SaveProgress();
        }
    }

    public void CheckLines()
    {
        CanCheck = false;
        for (int i = 0; i < lines.Count; i++)
        {
            // The && stops early, so a line already done is not checked again, and Boosted is
            // asked only of a line that just checked true.
            if (!lines[i].IsDone && lines[i].Check() && lines[i].Boosted())
            {
                StartCoroutine(lines[i].EnableBoostedAnimation());
            }
        }
    }

    public bool CheckCells()
    {
        for (int i = 0; i < RowsCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                // A crossed cell and an empty cell both count as unpainted, so either one
                // satisfies a cell that must stay blank.
                if ((Cells[i][j].CurrentType == DrawingType.Paint) != Cells[i][j].MustPainted)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// x is a row index and y a column index, since they are used as Cells[x][j] and Cells[i][y].
    /// </summary>
    public void SelectLines(int x, int y)
    {
        for (int j = 0; j < ColomnsCount; j++)
        {
            Cells[x][j].EnableSelectShadow();
        }
        for (int i = 0; i < RowsCount; i++)
        {
            Cells[i][y].EnableSelectShadow();
        }
    }

    public void DeselectLines()
    {
        for (int i = 0; i < RowsCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                Cells[i][j].DisableSelectShadow();
            }
        }
    }

    public void FinishedLevel()
    {
        for (int i = 0; i < RowsCount; i++)
        {
            for (int j = 0; j < ColomnsCount; j++)
            {
                Cells[i][j].Finished();
            }
        }
        for (int i = 0; i < lines.Count; i++)
        {
            lines[i].Finished();
        }

        finishWindow.Initialize();
        finishWindow.Enable();
    }
}
