/*
 * Wraps Unity's scene manager in static helpers. Before a load they record the scene being left in
 * LastActiveScene and the target scene in LVL.gate.CurrentLevel.
 */
using UnityEngine;

public class SceneManager
{
    private static string lastActiveScene = string.Empty;

    public static string LastActiveScene
    {
        get { return lastActiveScene; }
        set { lastActiveScene = value; }
    }
    
    public static string GetActiveSceneName()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    public static bool ActiveSceneIs(string key)
    {
        return GetActiveSceneName() == key;
    }

    public static void LoadScene(string key)
    {
        LastActiveScene = GetActiveSceneName();
        LVL.gate.CurrentLevel = key;
        // A single-mode load closes all open scenes and replaces them.
        UnityEngine.SceneManagement.SceneManager.LoadScene(key);
    }

    public static void UnloadScene(string key)
    {
        UnityEngine.SceneManagement.SceneManager.UnloadScene(key);
        // After the scene is gone, assets that nothing references any more are freed.
        Resources.UnloadUnusedAssets();
    }
}
