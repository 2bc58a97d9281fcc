/*
 * Stores the in-progress state of the selected level inside the selected profile's XML. The data
 * sits under a child named by the progress prefix plus "pack_level". When
 * GameplayController.Instance is null, the code reads and writes Griddle.gate (mistakes, hints,
 * time and painted cells); otherwise it uses the controller's cells, each with a type and a done
 * flag. Rows are stored as child elements "x{i}", with one attribute "y{j}" per column, plus
 * "b{j}" for the done flag. It also records the last scene type together with its pack and level
 * so it can be restored later.
 */
using UnityEngine;
using System.Xml;

public class ProfilerLevelProgress : ProfilerData
{
	public static void DeleteProgress()
	{
		XmlNode currentNode = ProfilerSystems.GetNodeOfSelectProfile();
		XmlNode levelNode = currentNode.SelectSingleNode(ProfilerConstants.progress_NodeName + LVL.gate.PackSelect + "_" + LVL.gate.LevelSelect);
		// When no progress node exists, nothing is removed and nothing is saved.
		if (levelNode == null) return;
		currentNode.RemoveChild(levelNode);
		ProfilerSaver.SaveFile();
	}
	
	/// <summary>
	/// Only playerDoc is modified here; nothing reaches disk until ProfilerSaver.SaveFile runs.
	/// </summary>
	public static void SaveProgress()
	{
		XmlNode currentNode = ProfilerSystems.GetNodeOfSelectProfile();

		string progressNodeName = ProfilerConstants.progress_NodeName + LVL.gate.PackSelect + "_" + LVL.gate.LevelSelect;
		bool isExsist = (currentNode.SelectSingleNode(progressNodeName) == null) ? false : true;
		
		// An existing node is reused, so its row children from the earlier save have their
		// attributes overwritten instead of being recreated.
		XmlNode levelNode = (isExsist)?currentNode[progressNodeName]:currentNode.AppendChild(playerDoc.CreateElement(progressNodeName));
		
		XmlElement element = (XmlElement)levelNode;
		if (GameplayController.Instance == null)
		{
			element.SetAttribute(ProfilerConstants.progress_Mistakes_AttributeName, Griddle.gate.errors + string.Empty);
			element.SetAttribute(ProfilerConstants.progress_HimeUsed_AttributeName, Griddle.gate.usedHints + string.Empty);
			element.SetAttribute(ProfilerConstants.progress_Time_AttributeName, Griddle.gate.playTime + string.Empty);
			for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
			{
				element = (isExsist)?levelNode["x" + i]:(XmlElement)levelNode.AppendChild(playerDoc.CreateElement("x" + i));
				for (int j = 0; j < Griddle.gate.girdSize[1]; j++)
				{
					element.SetAttribute("y" + j, Griddle.gate.paintedCells[i, j] + string.Empty);
				}
			}
			return;
		}
		element.SetAttribute(ProfilerConstants.progress_HimeUsed_AttributeName, GameplayController.Instance.HintsUseCount + string.Empty);
		// Elapsed seconds since StartPlayTime are stored as a double string.
		element.SetAttribute(ProfilerConstants.progress_Time_AttributeName, (System.DateTime.Now - GameplayController.Instance.StartPlayTime).TotalSeconds + string.Empty);
		
		for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
		{
			element = (isExsist)?levelNode["x" + i]:(XmlElement)levelNode.AppendChild(playerDoc.CreateElement("x" + i));
			for (int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
			{
				// The cell type is stored as its integer value, and the done flag as "1" or "0"
				// under "b{j}".
				element.SetAttribute("y" + j, (int)GameplayController.Instance.Cells[i][j].CurrentType + string.Empty);
				if (GameplayController.Instance.Cells[i][j].IsDone)
				{
					element.SetAttribute("b" + j, 1 + string.Empty);
				}
				else
				{
					element.SetAttribute("b" + j, 0 + string.Empty);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Returns silently when no node exists. Any exception from a missing element or unparsable
	/// value is caught and only logged, so fields set before the failure keep their new values.
	/// </summary>
	public static void LoadProgress()
	{
		try
		{
			XmlNode currentNode = ProfilerSystems.GetNodeOfSelectProfile();
			string progressNodeName = ProfilerConstants.progress_NodeName + LVL.gate.PackSelect + "_" + LVL.gate.LevelSelect;
			
			//Not exsist progress
			if (currentNode.SelectSingleNode(progressNodeName) == null)
			{
				return;
			}
			
			currentNode = currentNode[progressNodeName];
			XmlElement element = (XmlElement)currentNode;
			
			if (GameplayController.Instance == null)
			{
				Griddle.gate.errors = System.Convert.ToInt32(element.GetAttribute(ProfilerConstants.progress_Mistakes_AttributeName));
				Griddle.gate.usedHints = System.Convert.ToInt32(element.GetAttribute(ProfilerConstants.progress_HimeUsed_AttributeName));
				// Parsed with ToInt32, unlike the controller path, which reads the time as a
				// double.
				Griddle.gate.playTime = System.Convert.ToInt32(element.GetAttribute(ProfilerConstants.progress_Time_AttributeName));
				for (int i = 0; i < Griddle.gate.girdSize[0]; i++)
				{
					for (int j = 0; j < Griddle.gate.girdSize[1]; j++)
					{
						Griddle.gate.paintedCells[i, j] = System.Convert.ToInt32(currentNode["x" + i].GetAttribute("y" + j));
					}
				}
				return;
			}
			// Moving StartPlayTime back by the saved seconds makes later elapsed-time values
			// include earlier play; a saved 90 moves the start 90 seconds earlier.
			GameplayController.Instance.StartPlayTime = GameplayController.Instance.StartPlayTime.AddSeconds(-1.0 * System.Convert.ToDouble(element.GetAttribute(ProfilerConstants.progress_Time_AttributeName)));		
			GameplayController.Instance.HintsUseCount = System.Convert.ToInt32(element.GetAttribute(ProfilerConstants.progress_HimeUsed_AttributeName));
			
			for (int i = 0; i < GameplayController.Instance.RowsCount; i++)
			{
				element = currentNode["x" + i];
				for (int j = 0; j < GameplayController.Instance.ColomnsCount; j++)
				{
					GameplayController.Instance.Cells[i][j].Fill(System.Convert.ToInt32(element.GetAttribute("y" + j)), System.Convert.ToInt32(element.GetAttribute("b" + j)));
				}
			}
		}
		catch
		{
			Debug.Log("Error on load level progress, script ProfilerLevelProgress");	
		}
	}

	/// <summary>
	/// Creates or updates the LastScene element and writes the file immediately.
	/// </summary>
	public static void SaveLastScene(string type)
	{
		XmlNode currentNode = ProfilerSystems.GetNodeOfSelectProfile();
		bool isExsist = (currentNode.SelectSingleNode("LastScene") == null) ? false : true;
		
		XmlElement element = (isExsist)?currentNode["LastScene"]:(XmlElement)currentNode.AppendChild(playerDoc.CreateElement("LastScene"));
		element.SetAttribute("type", type);
		element.SetAttribute("pack", LVL.gate.PackSelect + string.Empty);
		element.SetAttribute("level", LVL.gate.LevelSelect + string.Empty);
		ProfilerSaver.SaveFile();
	}

	/// <summary>
	/// Restores PackSelect and LevelSelect, then maps the type to 1 for MiniGame, 2 for Dialogue
	/// and 0 for anything else. Without a LastScene node it returns 0 and leaves the selection
	/// unchanged.
	/// </summary>
	public static int LoadLastScene()
	{
		XmlNode currentNode = ProfilerSystems.GetNodeOfSelectProfile();
		if (currentNode.SelectSingleNode("LastScene") == null)
			return 0;

		XmlElement element = currentNode["LastScene"];
		string type = element.GetAttribute("type");
		LVL.gate.PackSelect = System.Convert.ToInt32(element.GetAttribute("pack"));
		LVL.gate.LevelSelect = System.Convert.ToInt32(element.GetAttribute("level"));

		switch(type)
		{
		case("MiniGame"):return 1;
		case("Dialogue"):return 2;
		default:return 0;
		}
	}
}
