/*
 * Builds a level at scene start. It loads the level XML named by LVL.gate.LevelWay, resets the
 * static Griddle.gate state, reads solution values and cell colors, and derives line run lengths.
 * Only then does it trigger spawning, scaling and validation. The XML document is held only while
 * fLoadLevel runs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using TMPro;

public class GriddleLoader : MonoBehaviour {

	public GriddleAnimation GA;
	public GriddleSpawnBoard GSB;
	public GriddleSpawnProops GSP;
	public GriddleSpawnNumbers GSN;
	public GriddleValidation GV;
	public GameObject MainTeme;
	
	
	private XmlDocument doc;
	
	
	private void Awake(){
		// Loading comes first so Griddle.gate holds the new level before the spawn and validation
		// calls.
		fLoadLevel();
		GSB.fSpawn();
		GSP.fSpawn();
		GSN.fSpawn();
		GSB.fScaleBoard();
		GV.fValidate();
		// Creates the music object only when none exists yet.
		if (Audio_GriddleMusick.gate == null) Instantiate(MainTeme);
	}
	
	private void fLoadLevel(){
		fLoadDocumentByWay(LVL.gate.LevelWay);
		fPrepareData();
		fFillPointsArray();
		fPrepareNumbers();
		doc = null;
		// Progress load failures are swallowed, so a level still opens without saved progress.
		try {
			ProfilerLevelProgress.LoadProgress();
		}	catch {
		}
		SpecialMoney.fSetDrop();
	}
	
	private void fLoadDocumentByWay(string path){
		doc = new XmlDocument();
		doc.XmlResolver = null;
		// A Resources/Levels folder beside the data folder makes the level load from a file on
		// disk; otherwise it comes from a TextAsset in Resources.
		if (Directory.Exists( Application.dataPath + "/../Resources/Levels")) {
			doc.Load(Application.dataPath + "/../Resources/" + path + ".xml");
		}else{
			var ta = (TextAsset)Resources.Load(path);
			doc.LoadXml(ta.text);
		}
	}
	
	private void fPrepareData(){
		Griddle.gate.girdSize[0] = Convert.ToInt32(doc.SelectSingleNode("gLevel/settings/gird0").InnerText);
		Griddle.gate.girdSize[1] = Convert.ToInt32(doc.SelectSingleNode("gLevel/settings/gird1").InnerText);
		// Integer division drops any remainder of a size not divisible by Const.ROWS_IN_DESK.
		Griddle.gate.sectorCount[0] = Griddle.gate.girdSize[0] / Const.ROWS_IN_DESK;
		Griddle.gate.sectorCount[1] = Griddle.gate.girdSize[1] / Const.ROWS_IN_DESK;
		Griddle.gate.girdLength = new Vector2(0, 0);
		Griddle.gate.girdStartPoint = new Vector2(0, 0);
		Griddle.gate.controlCells = new int[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
		Griddle.gate.coloredCells = new Color[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
		Griddle.gate.controlCellsCount = 0;
		Griddle.gate.paintedCells = new int[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
		Griddle.gate.paintedTrueCells = new int[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
		Griddle.gate.cellsScript = new GriddleCell[Griddle.gate.girdSize[0], Griddle.gate.girdSize[1]];
		Griddle.gate.difficulty = doc.SelectSingleNode("gLevel/settings/difficulty") == null ? 1 : Convert.ToInt32(doc.SelectSingleNode("gLevel/settings/difficulty").InnerText);
		// Griddle.gate is static, so flags and counters from a previous level are reset here.
		Griddle.gate.isPaint = false;
		Griddle.gate.isTypeCross = false;
		Griddle.gate.startPoint = new int[2];
		Griddle.gate.endPoint = new int[2];
		Griddle.gate.paintType = new int[2];
		Griddle.gate.paintType[0] = 0;
		Griddle.gate.paintType[1] = 1;
		Griddle.gate.typeCellHover = null;
		Griddle.gate.onMoved = false;
		Griddle.gate.isShifted = false;
		Griddle.gate.isStartPaint = false;
		Griddle.gate.isCellClicked = false;
		Griddle.gate.errors = 0;
		Griddle.gate.money = 0;
		Griddle.gate.usedHints = 0;
		Griddle.gate.playTime = 0;
		Griddle.gate.finish = false;
		GA.griddleShowedImages = new List<SpriteRenderer>();
		GA.griddleHidedImages = new List<SpriteRenderer>();
		GA.griddleNumbers = new List<TextMeshPro>();
		SpecialMoney.fSetMoneyMax();
	}

	private const int ARGBRedShift = 16;
	private const int ARGBGreenShift = 8;
	private const int ARGBBlueShift = 0;
	private const int ARGBAlphaShift = 24;	
	
	private void fFillPointsArray(){
		for(int i = 0; i < Griddle.gate.girdSize[0]; i++)
		{
			for(int j = 0; j < Griddle.gate.girdSize[1]; j++)
			{
				// Cells equal to paint are counted in controlCellsCount.
				Griddle.gate.controlCells[i, j] = Convert.ToInt32(doc.SelectSingleNode("gLevel/UnColor_True/x" + i + "y" + j).InnerText);
				if(Griddle.gate.controlCells[i, j] == Griddle.paint)
				{
					Griddle.gate.controlCellsCount++;
				}
				int argb = Convert.ToInt32(doc.SelectSingleNode("gLevel/UnColor_False/x" + i + "y" + j).InnerText);

				// Masking to an unsigned long keeps the shifts from sign-extending; e.g. -16777216
				// becomes 4278190080 (0xFF000000), which gives alpha 255 and black.
				long unsignedArgb = argb & 0xFFFFFFFFL;

				Griddle.gate.coloredCells[i, j] = fGetColor(unsignedArgb);
			}
		}
	}

	UnityEngine.Color32 fGetColor(long argb)
	{
		return new Color32((byte) ((argb >> ARGBRedShift) & 0xFF), 
		                   (byte) ((argb >> ARGBGreenShift) & 0xFF), 
		                   (byte) ((argb >> ARGBBlueShift) & 0xFF),
		                   (byte) ((argb >> ARGBAlphaShift) & 0xFF));
	}
	
	/// <summary>
	/// nums[0] gets one array per index on axis 0 with girdSize[1] slots, and nums[1] the reverse.
	/// </summary>
	private void fPrepareNumbers(){
		Griddle.gate.nums = new int[2][][];
		for(int i = 0, j = 1; i < 2; j--, i++){
			Griddle.gate.nums[i] = new int[Griddle.gate.girdSize[i]][];
			for(int k = 0; k < Griddle.gate.nums[i].Length; k++){
				Griddle.gate.nums[i][k] = new int[Griddle.gate.girdSize[j]];
			}
		}
		for(int i = 0, j = 1; i < 2; j--, i++){
			int[] c_i = new int[2];
			while(c_i[i] < Griddle.gate.girdSize[i]){
				c_i[j] = 0;
				int k = 0;
				while(c_i[j] < Griddle.gate.girdSize[j])
				{
					// Any value other than notPaint counts as filled. Each run's length
					// accumulates at k, the slot just after the last notPaint cell, so the line
					// -1,-1,0,-1 gives 2,0,0,1.
					if(Griddle.gate.controlCells[c_i[0], c_i[1]] != Griddle.notPaint)
					{
						Griddle.gate.nums[i][c_i[i]][k] ++;
					}
					else
					{
						k = c_i[j] + 1;
					}
					c_i[j]++;
				}
				c_i[i]++;
			}
		}
	}

}
