/*
 * Names shared by the profile save code: the profile limit, the save file name and extension, the
 * folder suffix under the application-data path, and the XML element and attribute names for the
 * header and player documents. The fields are protected, so only this class and its subclasses,
 * such as ProfilerData and ProfilerCreator, can read them. The regions group the names by the node
 * they belong to.
 */
using UnityEngine;
public class ProfilerConstants
{
    protected static readonly int profilesCount = 6;
    #region FILE
    protected static readonly string fileName = "Save";
    /// <summary>
    /// GetSavePath appends this extension to whatever file name it is given.
    /// </summary>
    protected static readonly string fileExt = ".save";
    #endregion
    #region HEADER FILE
    protected static readonly string generalNodeName = "p456";
    /// <summary>
    /// Attribute on the header's root element that holds the selected profile's name; CreateProfile
    /// writes it.
    /// </summary>
    protected static readonly string selectPlayer_AttributeName = "p426345";

    /// <summary>
    /// Prefix for the header's per-profile elements; CreateProfile appends the child count read
    /// before appending, so the first profile gets index 0 and the third gets index 2.
    /// </summary>
    protected static readonly string player_FileName = "p4263452";
    #endregion
    #region PLAYER FILE
    #region PLAYER_TAG  
    protected static readonly string playerNodeName = "p45455";
    protected static readonly string playerNodeAttributeName = "p002";
    #endregion
    #region TAG_1
    protected static readonly string shop_NodeName = "p777";
    protected static readonly string shop_Money_AttributeName = "p42y";
    protected static readonly string shop_Lifes_AttributeName = "p3y";
    protected static readonly string shop_Mistakes_AttributeName = "p47y";
    protected static readonly string shop_NewLife_AttributeName = "p77y";
    protected static readonly string shop_Tutorial_AttributeName = "p08y";
    protected static readonly string shop_Hints_AttributeName = "p12y";
    #endregion
    #region TAG_2
    protected static readonly string settings_NodeName = "p346";
    protected static readonly string settings_Sound_AttributeName = "p14e";
    protected static readonly string settings_Music_AttributeName = "p346e";
    protected static readonly string settings_Screen_AttributeName = "p354e";
    protected static readonly string settings_Cursor_AttributeName = "p588e";
    #endregion
    #region TAG_3
    protected static readonly string minigame_NodeName = "p573454";
    protected static readonly string minigame_AttributeName = "p789";
    #endregion
    #region TAG_4
    protected static readonly string dialogues_NodeName = "p88543";
    protected static readonly string dialogues_AttributeName = "p6456";
    #endregion
    #region TAG_5    
    protected static readonly string trophies_NodeName = "p777h";
        protected static readonly string trophies_Count_NodeName = "ph1z";
        protected static readonly string trophies_Showed_NodeName = "p7q";
        protected static readonly string trophies_Hints_NodeName = "ph34rd";
        /// <summary>
        /// Each trophy's attribute name is this value plus the trophy index, used in both the count
        /// node and the showed node.
        /// </summary>
        protected static readonly string trophies_AttributeName = "h2z";
    #endregion
    #region TAG_6
    protected static readonly string levels_NodeName = "p161";
        protected static readonly string levels_packHeader = "pQ";
        /// <summary>
        /// A level element's name is levels_packHeader + pack + levels_levelHeader + level; e.g.
        /// pack 1, level 3 gives levels_packHeader + "1" + levels_levelHeader + "3".
        /// </summary>
        protected static readonly string levels_levelHeader = "_pQ";
        protected static readonly string levels_levelSelect = "p7u";
        protected static readonly string levels_packSelect = "p1s";
        protected static readonly string levels_tutorialDone = "p1x";
        protected static readonly string levels_Buy_AttributeName = "p3q";
        protected static readonly string levels_Status_AttributeName = "x";
        protected static readonly string levels_Stars_AttributeName = "p5";
        protected static readonly string levels_BestTime_AttributeName = "p1q";
    #endregion
    #region TAG_7
    protected static readonly string progress_NodeName = "pe3ty55";
        protected static readonly string progress_Mistakes_AttributeName = "p55673";
        protected static readonly string progress_HimeUsed_AttributeName = "p7001";
        protected static readonly string progress_Time_AttributeName = "p6789";
    #endregion
    #endregion
    /// <summary>
    /// Folder suffix that ProfilerData.path appends to the ApplicationData folder; it starts with
    /// backslashes, a Windows-style separator.
    /// </summary>
    protected static readonly string pathPC = "\\solrozo\\Picross BonBon - Nonograms";
}
