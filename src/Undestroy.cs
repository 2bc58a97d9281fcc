/*
 * Keeps its GameObject across scene loads. On the first quit while Status.loadUrl is set, it opens
 * the play.url file with the system's default handler and then closes the game.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public class Undestroy : MonoBehaviour
{
    private string path;
    private bool notLoad = true;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Prefers play.url beside the data folder and otherwise uses the one inside it.
        path = File.Exists(Application.dataPath + "/../play.url") ? Application.dataPath + "/../play.url" : Application.dataPath + "/play.url";
    }

    private void OnApplicationQuit()
    {
        try
        {
            if (Status.loadUrl && notLoad)
            {
                // Cleared first, so the Quit call below does not run this launch again.
                notLoad = false;
                Application.CancelQuit();
                Destroy(this);
                Process.Start(path);
                Application.Quit();
            }
        }
        catch (Exception)
        {
        }
    }
}
