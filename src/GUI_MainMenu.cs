/*
 * Drives the main menu buttons. Start hides some elements on mobile or when trophies are off. Play
 * picks the map or mini-game scene from saved progress and sets two static map flags. The other
 * buttons open trophies, toggle the exit confirmation and quit. Scene changes go through the
 * loader bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GUI_MainMenu : MonoBehaviour
{
	[SerializeField] private GameObject exitWindow;
	[SerializeField] private GameObject exitDisable;
	[SerializeField] private RectTransform exitDisableRect;
	[SerializeField] private GameObject trophiesDisable;
	[SerializeField] private GameObject profilerDisable;

	[SerializeField] private Vector2 exitDisablePos;

	[SerializeField] private LoaderBar loader;


	void Start () 
	{
		if (Status.isMobile) 
		{
			exitDisable.SetActive(false);
			profilerDisable.SetActive(false);
		}
		if (!Status.useTrophies)
		{
			trophiesDisable.SetActive(false);
			// With the trophies element hidden, the exit element is moved to the position set in
			// the inspector.
			exitDisableRect.anchoredPosition = exitDisablePos;
		}
	}


	public void Play()
    {
        int profileLastSceneNo = ProfilerLevelProgress.LoadLastScene();

        // A saved last-scene value of 1 resumes in the mini-game; any other value opens the map.
        if (profileLastSceneNo == 1)
        {
            loader.LoadLevel(Scenes.miniGame);
        }
        else
        {
            loader.LoadLevel(Scenes.map);
        }

        // The map's Awake reads these static flags; when they are already true, it skips the
        // first-world reveal and the receipts popup.
        LVL.MapAnimStarted = LVL.gate.GetAllStars() >= LVL.gate.WorldCost[1];
        LVL.hasReceiptsShowed = LVL.gate.AllLevelsOpen();
	}

	public void Trophies()
	{
		Status.previousScene = Scenes.mainMenu;
		loader.LoadLevel (Scenes.trophies);
	}

	public void EnableSureExit(bool value)
	{
		exitWindow.SetActive(value);
	}

	public void ConfirmExit()
	{		
		Application.Quit();
	}
}
