/*
 * Holds global game state in static fields and, through SetPlatform, reads a platform and a
 * language from a Game.xml document and derives feature flags from the platform. SetPlatform loads
 * the XML from disk, or from a bundled resource if that fails. It maps the platform string to
 * freemium, mobile, trophy and URL flags through SetDifferences, sets the cheat flags and calls
 * Options.SetResolution last. The remaining fields are plain flags that other code reads and
 * writes.
 */
using System.IO;

using UnityEngine;

public static class Status
{
    public static string platform = "windows_solrozo_premium";
    public static string language = "en";
    public static bool useTrophies = true;
    public static bool onPause;
    public static bool onTutorial;
    /// <summary>
    /// Wraps the private anyWindowActive field with no extra logic.
    /// </summary>
    public static bool AnyWindowActive
    {
        get
        {
            return anyWindowActive;
        }
        set
        {
            anyWindowActive = value;
        }
    }
    public static bool showCheats;
    public static bool useCheats;
    public static bool isFreemium;
    public static bool isMobile;
    public static bool loadUrl;
    public static string previousScene;
    private static bool anyWindowActive;

    /// <summary>
    /// Writes the four platform flags; SetPlatform replaces the showCheats value set here right
    /// after its switch.
    /// </summary>
    private static void SetDifferences(bool freemium, bool mobile, bool trophies, bool loadUrl = false)
    {
        isFreemium = freemium;
        isMobile = mobile;
        useTrophies = trophies;

        showCheats = !mobile;
        Status.loadUrl = loadUrl;
    }

    public static void SetPlatform()
    {
        System.Xml.XmlDocument _document = new System.Xml.XmlDocument();
        
        // Any exception while reading the file beside the data folder falls back to the Game text
        // asset in Resources, so a copy placed beside the build is used in preference to the
        // bundled one.
        try
        {
            _document.Load(Application.dataPath + "/../Resources/Game.xml");
        }
        catch
        {
            TextAsset t = (TextAsset)Resources.Load("Game");
            _document.LoadXml(t.text);
        }
        System.Xml.XmlElement root = (System.Xml.XmlElement)_document.FirstChild;

        platform = root.GetAttribute("platform");
        language = root.GetAttribute("language");

        // On the three mac platform values, the system language overrides the XML language when it
        // is English, Russian, German or French; any other system language keeps the XML value.
        if (platform == "mac_solrozo_premium" || platform == "mac_bfg_premium" || platform == "mac_appstore_freemium")
        {
            if (Application.systemLanguage == SystemLanguage.English)
            {
                language = "en";
            }
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                language = "ru";
            }
            if (Application.systemLanguage == SystemLanguage.German)
            {
                language = "de";
            }
            if (Application.systemLanguage == SystemLanguage.French)
            {
                language = "fr";
            }
        }
        // Each case passes freemium, mobile, trophies and loadUrl in that order; an unrecognized
        // platform takes the default and gets all four false.
        switch (platform)
        {
            case "windows_solrozo_premium":
                SetDifferences(false, false, true);
                break;
            case "windows_bfg_premium":
                SetDifferences(false, false, false);
                break;
            case "windows_mpc_premium":
                SetDifferences(false, false, true, true);
                break;
            case "windows_fgp_premium":
                SetDifferences(false, false, true, true);
                break;
            case "windows_mrg_premium":
                SetDifferences(false, false, true, true);
                break;
            case "windows_gt_premium":
                SetDifferences(false, false, true, true);
                break;
            case "windows_fgd_premium":
                SetDifferences(false, false, true, true);
                break;
            case "mac_solrozo_premium":
                SetDifferences(false, false, true);
                break;
            case "mac_bfg_premium":
                SetDifferences(false, false, false);
                break;
            case "mac_appstore_freemium":
                SetDifferences(true, false, true);
                break;
            case "appstore_freemium":
                SetDifferences(true, true, true);
                break;
            case "appstore_paymium":
                SetDifferences(true, true, true);
                break;
            case "googleplay_freemium":
                SetDifferences(true, true, true);
                break;
            case "googleplay_paymium":
                SetDifferences(true, true, true);
                break;
            case "amazonappstore_premium":
                SetDifferences(false, true, true);
                break;

            default:
                SetDifferences(false, false, false);
                break;
        }

        // Desktop builds enable cheats only when a Cheats.txt file sits one folder above the data
        // folder, and mobile builds always enable them; showCheats ends false on both branches.
        if (!isMobile)
        {
            useCheats = File.Exists(Application.dataPath + "/../Cheats.txt");
            showCheats = false;
        }
        else
        {
            useCheats = true;
            showCheats = false;
        }
        Options.SetResolution();
    }
}
