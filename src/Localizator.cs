/*
 * Keeps the current language's translations in a static key-to-text table, which SetLocalization
 * rebuilds and the lookups read, so SetLocalization must run first. It loads strings.xml from a
 * folder beside the game data and falls back to the built-in Resources copy when that load throws.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Text.RegularExpressions;

public class Localizator
{
    private static Dictionary<string, string> text = new Dictionary<string, string>();

    public static void SetLocalization()
    {
        text = new Dictionary<string, string>();
        XmlDocument xmlDocument = new XmlDocument();
        try
        {
            xmlDocument.Load(Application.dataPath + "/../Resources/Localization/" + Status.language + "/strings.xml");
        }
        catch
        {
            TextAsset textAsset = Resources.Load("Localization/" + Status.language + "/strings") as TextAsset;
            xmlDocument.LoadXml(textAsset.text);
        }

        XmlNodeList xmlNodeList = xmlDocument.GetElementsByTagName("Row");
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            // The first child of each Row gives the key and the last child gives the text; empty
            // and repeated keys are skipped, so the first row with a key wins.
            string key = xmlNodeList[i].FirstChild.FirstChild.InnerText;
            if (!text.ContainsKey(key) && key.Length >= 1)
            {
                text.Add(key, xmlNodeList[i].LastChild.FirstChild.InnerText);
            }
        }
    }

    public static string GetText(string key)
    {
        return text.ContainsKey(key) ? text[key] : "IException";
    }

    public static string GetRegexText(string key, string symbol, string replace)
    {
        // symbol is used as a regex with one optional trailing dot, so symbol "#" and replace "3"
        // turn "Pack #." into "Pack 3".
        return Regex.Replace(GetText(key), "(" + symbol + "\\.?)", replace);
    }
}
