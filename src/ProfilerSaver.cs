/*
 * Writes shared game state back into existing elements of the selected profile's XML and saves
 * both the player file and the header file. Each Save method only changes playerDoc in memory;
 * SaveAll fills every section and then calls SaveFile once. The writers set attributes on elements
 * that must already exist in the document and never create them. Values passed through
 * Encrypter.Encrypt are the same ones the loader passes through Decrypter.Decrypt, and the
 * attribute names match, so a save followed by a load round-trips.
 */
using UnityEngine;

public class ProfilerSaver : ProfilerData
{
    static bool saveTutorial = true;
	public static void SaveAll()
	{
		SaveShop();
		SaveOptions();
		SaveDialogues();
		SaveMiniGame();
		SaveTrophies();
		SaveLevels();
		SaveTutorial();
		SaveFile();
	}
	
	/// <summary>
	/// Writes the player file, then the header file. On any exception it logs, creates the save
	/// directory and retries once; a second failure is not caught.
	/// </summary>
	public static void SaveFile()
	{
		try 
		{
			playerDoc.Save(GetSavePath(selectProfile));
			headerDoc.Save(GetSavePath(ProfilerConstants.fileName));
		}
		catch(System.Exception e)
		{
			Debug.LogError("Error load=" + e.Message + "|OnMethod=" + e.TargetSite); 
		    System.IO.Directory.CreateDirectory(path);
			playerDoc.Save(GetSavePath(selectProfile));
			headerDoc.Save(GetSavePath(ProfilerConstants.fileName));
		}
	}
        
	public static void SaveShop()
	{
        System.Xml.XmlElement node = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.shop_NodeName];
		node.SetAttribute(ProfilerConstants.shop_Money_AttributeName, Encrypter.Encrypt(LVL.gate.Money + string.Empty));
		node.SetAttribute(ProfilerConstants.shop_Lifes_AttributeName, Encrypter.Encrypt(LVL.gate.Lifes + string.Empty));
		node.SetAttribute(ProfilerConstants.shop_Mistakes_AttributeName, Encrypter.Encrypt(LVL.gate.Mistakes + string.Empty));
		// The default DateTime string form is written, which LoadShop reads back with
		// DateTime.Parse.
		node.SetAttribute(ProfilerConstants.shop_NewLife_AttributeName, Encrypter.Encrypt(LVL.gate.NewLife + string.Empty));
		for(int i = 0; i < LVL.gate.Hints.Length; i++)
		{
			node.SetAttribute(ProfilerConstants.shop_Hints_AttributeName + i, Encrypter.Encrypt(LVL.gate.Hints[i] + string.Empty));
		}
	}
	
	public static void SaveOptions()
	{
		System.Xml.XmlElement node = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.settings_NodeName];
		
		// Uses the same crossed pairing as LoadSettings: MusicVolume goes under the Sound
		// attribute and SoundVolume under the Music attribute.
		node.SetAttribute(ProfilerConstants.settings_Sound_AttributeName, Options.MusicVolume + string.Empty);
		node.SetAttribute(ProfilerConstants.settings_Music_AttributeName, Options.SoundVolume + string.Empty);
		
		node.SetAttribute(ProfilerConstants.settings_Screen_AttributeName, Options.FullScreen + string.Empty);
		
		node.SetAttribute(ProfilerConstants.settings_Cursor_AttributeName, Options.GameCursor + string.Empty);

		
	}
	public static void SaveMiniGame()
	{
		System.Xml.XmlElement node = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.minigame_NodeName];
		for (int i = 0; i < LVL.gate.MiniGame.Length; i++) 
		{
			// Each flag is written as "True" or "False" before encryption, which matches ToBoolean
			// in the loader.
			node.SetAttribute(ProfilerConstants.minigame_AttributeName + i, Encrypter.Encrypt(LVL.gate.MiniGame[i] + string.Empty));
		}
	}
	public static void SaveDialogues()
	{
		System.Xml.XmlElement node = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.dialogues_NodeName];
		for (int i = 0; i < LVL.gate.Dialogues.Length; i++) 
		{
			// Dialogue flags are written as plain text.
			node.SetAttribute(ProfilerConstants.dialogues_AttributeName + i, LVL.gate.Dialogues[i] + string.Empty);
		}
	}
	public static void SaveTrophies()
	{
		System.Xml.XmlElement amounts = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Count_NodeName];
		System.Xml.XmlElement showed = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Showed_NodeName];
        System.Xml.XmlElement usedHints = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.trophies_NodeName][ProfilerConstants.trophies_Hints_NodeName];    
        for (int i = 0; i < TrophiesController.trophies.Length; i++) 
		{
			// Every trophy slot is dereferenced here, so all entries must be non-null when saving.
			amounts.SetAttribute(ProfilerConstants.trophies_AttributeName + i, Encrypter.Encrypt(TrophiesController.trophies[i].amount + string.Empty));
			showed.SetAttribute(ProfilerConstants.trophies_AttributeName + i, Encrypter.Encrypt(TrophiesController.trophies[i].showed + string.Empty));
		}
        
        for (int pack = 0; pack < LVL.gate.PackCount; pack++)
        {
            for (int level = 0; level < LVL.gate.LevelsInPack; level++)
            {
                // The per-level hint count grid is written unencrypted under "p{pack}_l{level}".
                usedHints.SetAttribute("p" + pack + "_l" + level, TrophiesController.usedHints[pack, level] + string.Empty);
            }
        }
}	
	//Levels data
	public static void SaveLevels()
	{
		System.Xml.XmlNode lvlNode = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.levels_NodeName];
		System.Xml.XmlElement element = (System.Xml.XmlElement)lvlNode;
		// The current selection is stored as plain text on the levels node and restored by
		// LoadLevels.
		element.SetAttribute(ProfilerConstants.levels_levelSelect, LVL.gate.LevelSelect + string.Empty);
		element.SetAttribute(ProfilerConstants.levels_packSelect, LVL.gate.PackSelect + string.Empty);
		for (int num_Packs = 0; num_Packs < LVL.gate.PackCount; num_Packs++) 
		{
			for (int num_Levels = 0; num_Levels < LVL.gate.LevelsInPack; num_Levels++) 
			{
				// Builds the same element name that LoadLevels looks up, so each level's four
				// attributes land on the matching element.
				element = (System.Xml.XmlElement)lvlNode[ProfilerConstants.levels_packHeader + num_Packs + ProfilerConstants.levels_levelHeader + num_Levels];
				element.SetAttribute(ProfilerConstants.levels_Buy_AttributeName, Encrypter.Encrypt(LVL.gate.LevelBuyed[num_Packs, num_Levels] + string.Empty));
				element.SetAttribute(ProfilerConstants.levels_Status_AttributeName, Encrypter.Encrypt(LVL.gate.LevelOpen[num_Packs, num_Levels] + string.Empty));
				element.SetAttribute(ProfilerConstants.levels_Stars_AttributeName, Encrypter.Encrypt(LVL.gate.LevelStars[num_Packs, num_Levels] + string.Empty));
				element.SetAttribute(ProfilerConstants.levels_BestTime_AttributeName, Encrypter.Encrypt(LVL.gate.LevelBestTime[num_Packs, num_Levels] + string.Empty));
			}
		}
	}
	public static void SaveTutorial()
	{
		System.Xml.XmlElement element = ProfilerSystems.GetNodeOfSelectProfile()[ProfilerConstants.levels_NodeName];
		// The tutorial flag is written as plain text on the levels node, where LoadTutorial reads
		// it back.
		element.SetAttribute(ProfilerConstants.levels_tutorialDone, LVL.gate.tutorialDone + string.Empty);
	}
}
