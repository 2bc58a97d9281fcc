/*
 * Shared static state for the profile classes: the loaded header and player XML documents, the
 * selected profile name, and the save folder path built from the user's ApplicationData folder.
 */
using UnityEngine;
using System.Xml;
using System;

public class ProfilerData : ProfilerConstants
{
    #region VARIABLES    
    protected static XmlDocument headerDoc;
    protected static XmlDocument playerDoc;
    public static string selectProfile;
    #endregion
    #region PATHS
    protected static string path
    {
        get
            {
           return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+pathPC;
            }
    }

    protected static string GetSavePath(string fileName)
    {
        // e.g. GetSavePath("x") returns path + "/x" + fileExt; the fileName parameter hides the
        // inherited constant of the same name.
        return path + "/" + fileName + fileExt;
    }   //Get path to the file save in all platforms
    #endregion
}
