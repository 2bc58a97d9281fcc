/*
 * Builds a new profile. CreateProfile records the name in the header document and marks it
 * selected, then builds a new player XmlDocument under one root element. It adds the shop,
 * settings, minigame, dialogues, trophies and levels nodes with starting values and finally calls
 * ProfilerSaver.SaveFile. headerDoc must already hold a root element, because its FirstChild is
 * used directly. Most values go through Encrypter.Encrypt, but the settings, dialogues, trophy
 * hints and level-selection attributes are stored as plain text. The counts of repeated attributes
 * come from LVL.gate and TrophiesController when the profile is created.
 */
using System;
using UnityEngine;
using System.Xml;

public class ProfilerCreator : ProfilerData
{
    public static void CreateProfile(string name)
    {
        LVL.gate.NewLife = DateTime.Now;
        selectProfile = name;
        // The cast needs the header's first child to be an element.
        XmlElement node = (XmlElement)headerDoc.FirstChild;
        node.SetAttribute(selectPlayer_AttributeName, name);
        // The index is the root's child count before appending, so the first profile gets 0 and
        // the second gets 1.
        XmlNode playerNode = headerDoc.CreateElement(player_FileName + headerDoc.FirstChild.ChildNodes.Count);//Name of file
        headerDoc.FirstChild.AppendChild(playerNode).InnerText = name;// Uniq name of player
        // Replaces any loaded player document, so the new profile becomes the working one.
        playerDoc = new XmlDocument();
        #region PLAYER FILE
        #region PLAYER_TAG
        node = playerDoc.CreateElement(playerNodeName);
        node.SetAttribute(playerNodeAttributeName, name);
        // head node
        var player = playerDoc.AppendChild(node);
        #region TAG_1
        CreateShop(player);
        #endregion
        #region TAG_2
        CreateSettings(player);
        #endregion
        #region TAG_3
        CreateMiniGame(player);
        #endregion
        #region TAG_4
        CreateDialogues(player);
        #endregion
        #region TAG_5
        CreateTrophies(player);
        #endregion
        #region TAG_6
        CreateLevels(player);
        #endregion
        #endregion
        #endregion
        ProfilerSaver.SaveFile();
    }
    private static void CreateShop(XmlNode player)
    {
        XmlElement node;
        node = playerDoc.CreateElement(shop_NodeName);
        node.SetAttribute(shop_Money_AttributeName, Encrypter.Encrypt("0"));
        // A new profile starts with 5 lifes and LVL.gate.StartMistakes mistakes.
        node.SetAttribute(shop_Lifes_AttributeName, Encrypter.Encrypt(5 + ""));
        node.SetAttribute(shop_Mistakes_AttributeName, Encrypter.Encrypt(LVL.gate.StartMistakes + ""));
        // Concatenating DateTime with "" uses the current culture's default format before the
        // value is encrypted.
        node.SetAttribute(shop_NewLife_AttributeName, Encrypter.Encrypt(DateTime.Now + ""));
        node.SetAttribute(shop_Tutorial_AttributeName, Encrypter.Encrypt("FALSE"));
        //hints in Shop
        for (int i = 0; i < LVL.gate.Hints.Length; i++)
        {
            // One attribute per hint slot, named shop_Hints_AttributeName plus the index; e.g. 3
            // hints give the suffixes 0, 1 and 2.
            node.SetAttribute(shop_Hints_AttributeName + i, Encrypter.Encrypt("0"));
        }
        player.AppendChild(node);
    }
    private static void CreateSettings(XmlNode player)
    {
        XmlElement node;
        node = playerDoc.CreateElement(settings_NodeName);
        // Defaults are 0.5 for both volumes with fullscreen and the game cursor on, stored
        // unencrypted.
        node.SetAttribute(settings_Sound_AttributeName, "0.5");
        node.SetAttribute(settings_Music_AttributeName, "0.5");
        node.SetAttribute(settings_Screen_AttributeName, "TRUE");
        node.SetAttribute(settings_Cursor_AttributeName, "TRUE");
        player.AppendChild(node);
    }
    private static void CreateMiniGame(XmlNode player)
    {
        XmlElement node;
        node = playerDoc.CreateElement(minigame_NodeName);
        for (int i = 0; i < LVL.gate.MiniGame.Length; i++)
        {
            node.SetAttribute(minigame_AttributeName + i, Encrypter.Encrypt("FALSE"));
        }
        player.AppendChild(node);
    }
    private static void CreateDialogues(XmlNode player)
    {
        XmlElement node;
        node = playerDoc.CreateElement(dialogues_NodeName);

        for (int i = 0; i < LVL.gate.Dialogues.Length; i++)
        {
            node.SetAttribute(dialogues_AttributeName + i, "FALSE");
        }
        player.AppendChild(node);
    }
    private static void CreateTrophies(XmlNode player)
    {
        XmlElement trophiesCount, trophiesShowed, trophiesHints;

        // Three child nodes sit under trophies: count and showed get one attribute per trophy, and
        // hints get one per pack and level.
        var trophies = player.AppendChild(playerDoc.CreateElement(trophies_NodeName));

        trophiesCount = (XmlElement)trophies.AppendChild(playerDoc.CreateElement(trophies_Count_NodeName));
        trophiesShowed = (XmlElement)trophies.AppendChild(playerDoc.CreateElement(trophies_Showed_NodeName));
        trophiesHints = (XmlElement)trophies.AppendChild(playerDoc.CreateElement(trophies_Hints_NodeName));

        for (int i = 0; i < TrophiesController.trophies.Length; i++)
        {

            trophiesCount.SetAttribute(trophies_AttributeName + i, Encrypter.Encrypt("0"));
            trophiesShowed.SetAttribute(trophies_AttributeName + i, Encrypter.Encrypt("FALSE"));
        }
        for (int i = 0; i < LVL.gate.PackCount; i++)
        {
            for (int j = 0; j < LVL.gate.LevelsInPack; j++)
            {
                // Hint names are "p" + pack + "_l" + level; e.g. pack 2, level 5 gives p2_l5.
                trophiesHints.SetAttribute("p" + i + "_l" + j, "0");
            }
        }
    }
    private static void CreateLevels(XmlNode player)
    {
        var levels = player.AppendChild(playerDoc.CreateElement(levels_NodeName));
        var node = (XmlElement)levels;
        node.SetAttribute(levels_levelSelect, 0 + "");
        node.SetAttribute(levels_packSelect, 0 + "");
        // Concatenating a bool gives "False", not the upper-case "FALSE" used by the other
        // attributes.
        node.SetAttribute(levels_tutorialDone, false + "");
        for (int pack = 0; pack < LVL.gate.PackCount; pack++)
        {
            for (int level = 0; level < LVL.gate.LevelsInPack; level++)
            {
                node = playerDoc.CreateElement(levels_packHeader + pack + levels_levelHeader + level);
                // Packs below PacksInWorld start bought (e.g. with 2, packs 0 and 1), only pack 0
                // level 0 starts with status TRUE, and every best time starts at 9999.
                node.SetAttribute(levels_Buy_AttributeName, Encrypter.Encrypt(pack < LVL.gate.PacksInWorld ? "TRUE" : "FALSE"));
                node.SetAttribute(levels_Status_AttributeName, Encrypter.Encrypt(pack == 0 && level == 0 ? "TRUE" : "FALSE"));
                node.SetAttribute(levels_Stars_AttributeName, Encrypter.Encrypt("0"));
                node.SetAttribute(levels_BestTime_AttributeName, Encrypter.Encrypt("9999"));
                levels.AppendChild(node);
            }
        }
    }
}
