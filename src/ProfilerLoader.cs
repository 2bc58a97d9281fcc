/*
 * Reads the selected profile's XML file into playerDoc and copies each section into shared game
 * state: shop, settings, mini-games, dialogues, trophies, levels and the tutorial flag. Most
 * values go through Decrypter.Decrypt before being parsed. Settings, dialogue flags, per-level
 * hint counts and the tutorial flag are stored as plain text. Loops run to the current lengths of
 * LVL.gate arrays and to PackCount and LevelsInPack, so those must be assigned and sized first. A
 * missing element or bad value throws out of LoadAllData, which catches nothing, so loaded then
 * stays false.
 */
using UnityEngine;
using System.Xml;

public class ProfilerLoader : ProfilerData
{
	/// <summary>
	/// Set only after every section has loaded without an exception.
	/// </summary>
	public static bool loaded = false;
	public static void LoadAllData()
	{
		// A new document replaces any earlier one, so a failed Load leaves an empty playerDoc.
		playerDoc = new XmlDocument();
		playerDoc.Load(GetSavePath(selectProfile));
		
		XmlNode _currentNode = ProfilerSystems.GetNodeOfSelectProfile();
		
		LoadShop(_currentNode);
		LoadSettings(_currentNode);
		LoadMiniGame(_currentNode);
		LoadDialogues(_currentNode);
		LoadTrophies(_currentNode);
		// LoadLevels also overwrites PackSelect and LevelSelect with the saved selection.
		LoadLevels(_currentNode);
		LoadTutorial(_currentNode);
    loaded = true;
	}
	
	//Shop
	static void LoadShop(XmlNode player)
	{
		XmlElement _currentNode = player[ProfilerConstants.shop_NodeName];
		LVL.gate.Money = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.shop_Money_AttributeName)));
		LVL.gate.Lifes = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.shop_Lifes_AttributeName)));
		LVL.gate.Mistakes = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.shop_Mistakes_AttributeName)));
		// Parsed from the default DateTime string that SaveShop writes, so both sides use the
		// current culture's date format.
		LVL.gate.NewLife = System.DateTime.Parse(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.shop_NewLife_AttributeName)));
		for (int i = 0; i < LVL.gate.Hints.Length; i++) 
		{
			LVL.gate.Hints[i] = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.shop_Hints_AttributeName + i)));
		}
	}
	
	//Settings
	public static void LoadSettings(XmlNode player)
	{
		XmlElement _currentNode = player[ProfilerConstants.settings_NodeName];
		// MusicVolume comes from the Sound attribute and SoundVolume from the Music attribute;
		// SaveOptions uses the same pairing, so the values round-trip.
		Options.MusicVolume = System.Convert.ToSingle(_currentNode.GetAttribute(ProfilerConstants.settings_Sound_AttributeName));
		Options.SoundVolume = System.Convert.ToSingle(_currentNode.GetAttribute(ProfilerConstants.settings_Music_AttributeName));
		Options.FullScreen = System.Convert.ToBoolean(_currentNode.GetAttribute(ProfilerConstants.settings_Screen_AttributeName)) ;
		
		Options.GameCursor = System.Convert.ToBoolean(_currentNode.GetAttribute(ProfilerConstants.settings_Cursor_AttributeName));
		
		// Applies the loaded fullscreen and cursor settings immediately.
		Options.SetFullScreen();
		Options.LoadCursor();
	}
	
	//MiniGames
	static void LoadMiniGame(XmlNode player)
	{
		XmlElement _currentNode = player[ProfilerConstants.minigame_NodeName];
		for (int i = 0; i < LVL.gate.MiniGame.Length; i++) 
		{
			LVL.gate.MiniGame[i] = System.Convert.ToBoolean(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.minigame_AttributeName + i)));
		}
	}
	
	//Dialogues
	static void LoadDialogues(XmlNode player)
	{
		XmlElement _currentNode = player[ProfilerConstants.dialogues_NodeName];
		for (int i = 0; i < LVL.gate.Dialogues.Length; i++) 
		{
			LVL.gate.Dialogues[i] = System.Convert.ToBoolean(_currentNode.GetAttribute(ProfilerConstants.dialogues_AttributeName + i));
		}
	}
	
	//Trophies
	static void LoadTrophies(XmlNode player)
	{
		XmlElement amounts = player[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Count_NodeName];
		XmlElement showed = player[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Showed_NodeName];
        XmlElement usedHints = player[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Hints_NodeName];    

        for (int i = 0; i < TrophiesController.trophies.Length; i++) 
		{
		    // Null trophy slots are skipped and keep whatever values they had.
		    if (TrophiesController.trophies[i] != null)
		    {
				TrophiesController.trophies[i].amount = System.Convert.ToInt32(Decrypter.Decrypt(amounts.GetAttribute(ProfilerConstants.trophies_AttributeName + i)));
				TrophiesController.trophies[i].showed = System.Convert.ToBoolean(Decrypter.Decrypt(showed.GetAttribute(ProfilerConstants.trophies_AttributeName + i)));
			}
		}
	    
        for (int pack = 0; pack < LVL.gate.PackCount; pack++)
        {
            for (int level = 0; level < LVL.gate.LevelsInPack; level++)
            {
                // Per-level hint counts are plain integers under names like "p2_l4".
                TrophiesController.usedHints[pack, level] = System.Convert.ToInt32(usedHints.GetAttribute("p" + pack + "_l" + level));
            }
        }
    }
	
	//Levels data
	static void LoadLevels(XmlNode player)
	{
		XmlNode _allNode = player[ProfilerConstants.levels_NodeName];
		XmlElement _currentNode = (XmlElement)_allNode;
		LVL.gate.LevelSelect = System.Convert.ToInt32(_currentNode.GetAttribute(ProfilerConstants.levels_levelSelect));
		LVL.gate.PackSelect = System.Convert.ToInt32(_currentNode.GetAttribute(ProfilerConstants.levels_packSelect));
		for (int num_Packs = 0; num_Packs < LVL.gate.PackCount; num_Packs++) 
		{
			for (int num_Levels = 0; num_Levels < LVL.gate.LevelsInPack; num_Levels++) 
			{			
				// Each level has its own child element, named from the pack header, the pack
				// index, the level header and the level index.
				_currentNode = (XmlElement)_allNode[ProfilerConstants.levels_packHeader + num_Packs + ProfilerConstants.levels_levelHeader + num_Levels];
				LVL.gate.LevelBuyed[num_Packs, num_Levels] = System.Convert.ToBoolean(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.levels_Buy_AttributeName)));
				LVL.gate.LevelOpen[num_Packs, num_Levels] = System.Convert.ToBoolean(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.levels_Status_AttributeName)));
				LVL.gate.LevelStars[num_Packs, num_Levels] = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.levels_Stars_AttributeName)));
				LVL.gate.LevelBestTime[num_Packs, num_Levels] = System.Convert.ToInt32(Decrypter.Decrypt(_currentNode.GetAttribute(ProfilerConstants.levels_BestTime_AttributeName)));
			}
		}
	}
	public static void LoadTutorial(XmlNode player)
	{
		XmlElement _currentNode = player[ProfilerConstants.levels_NodeName];
		// The tutorial flag is a plain boolean attribute on the levels node.
		LVL.gate.tutorialDone = System.Convert.ToBoolean(_currentNode.GetAttribute(ProfilerConstants.levels_tutorialDone));
	}
}
