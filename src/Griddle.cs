/*
 * Holds one shared instance of the level state, filled by the loader and read or set by the input,
 * hint, zoom and finish scripts: grid sizes, the solution grid, the player's painted grids,
 * run-length numbers, interaction flags and statistics.
 */
using UnityEngine;

public class Griddle{
	
	public static readonly Griddle gate = new Griddle();
    
	public int[] girdSize = new int[2];
	public int[] sectorCount = new int[2];
	/// <summary>
	/// Returns 0 as soon as a painted cell is unpainted in the solution, so a nonzero count means
	/// every painted cell is correct.
	/// </summary>
	public int paintedCellsCount{
		get{
			int count = 0;
			for(int i = 0;i < girdSize[0]; i++)
			{
				for(int j = 0; j < girdSize[1]; j++)
				{
					if(paintedCells[i, j] == Griddle.paint)
					{
						if(controlCells[i, j] == Griddle.paint)
							count++;
						else
							return 0;
					}
				}
			}
			return count;
		}
	}
	public int paintedTrueCellsCount{
		get{
			int count = 0;
			for(int i = 0;i < girdSize[0]; i++)
			{
				for(int j = 0; j < girdSize[1]; j++)
				{
					if(paintedTrueCells[i, j] == Griddle.paint && controlCells[i, j] == Griddle.paint)
					{
						count++;
					}
				}
			}
			return count;
		}
	}
	public Vector2 girdLength;
	public Vector2 girdStartPoint;
	public Vector3 girdScale;

	public int[,] controlCells;
	public Color[,] coloredCells;
	public int controlCellsCount;
	
	public int difficulty;
	
	public static readonly int paint = -1;
	public static readonly int notPaint = 0;
	public static readonly int cross = 1;
	
	public int[,] paintedCells;
	public int[,] paintedTrueCells;
	
	public GriddleCell[,] cellsScript;
	                     
	public int[][][] nums;
	
	public bool isPaint;
	public bool isTypeCross;
	public int[] startPoint;
	public int[] endPoint;
	
	/// <summary>
	/// True when nums[index][line] has no positive run length; gs must be the axis matching that
	/// array's length, which is 1 for index 0 and 0 for index 1.
	/// </summary>
	public bool fNumNull(int index, int gs, int line){
		for(int i = 0; i < girdSize[gs]; i ++)
		{
			if (nums[index][line][i] > 0) return false;
		}
		return true;
	}
	
	public int[] paintType;
	
	public Sprite typeCellHover;
	
	public bool finish;
	
	public int typePaint;
	
	public bool onMoved;
	public bool onZoomed;
	public bool isShifted;
	public bool isStartPaint;
	
	public bool isCellClicked;
	public bool isNumberBoard;
	
	public int errors;
	public int money;
	public int usedHints;
	public int playTime;

	private const int SECONDS_IN_MINUTE = 60;
	/// <summary>
	/// E.g. 125 seconds gives "2:05" and 70 gives "1:10".
	/// </summary>
	public string fTimeToString(int seconds){
		return seconds / SECONDS_IN_MINUTE + (seconds % SECONDS_IN_MINUTE > 9 ? ":" : ":0") + seconds % SECONDS_IN_MINUTE;
	}
}
