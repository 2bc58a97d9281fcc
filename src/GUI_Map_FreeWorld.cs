/*
 * Shows or hides the shop window for an unbought level. After a successful video, the level is
 * bought through LVL.gate.BuyLevel, progress is saved and the window closes.
 */
using UnityEngine;

public class GUI_Map_FreeWorld : MonoBehaviour
{
    public GameObject shopWindow;
    public GameObject noVideo;
    public string purchaseId;

    public void ShowWindow(bool show)
	{
		shopWindow.SetActive(show);
	}
	
	public void OnVideoSuccess()
	{
        LVL.gate.BuyLevel();
        Save();
	}

    void Save ()
    {
        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveFile();
        ShowWindow(false);
    }
}
