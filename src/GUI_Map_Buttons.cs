/*
 * Handles the map scene's buttons and scrolling. Awake registers the static instance and, from
 * saved progress, starts the first-world reveal or shows the receipts popup. Update toggles the
 * scroll buttons and applies wheel input; while the reveal runs it instead scrolls the map down on
 * its own until StopAnimation. Pack and level clicks check stars, world costs and the LevelOpen
 * table on LVL.gate to choose between the level list, the lock windows and the open-world window.
 * Play paths set PackSelect, LevelSelect and the level way, then load through the loader bar or
 * offer the free-level window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUI_Map_Buttons : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the instance living in the current map scene.
    /// </summary>
    public static GUI_Map_Buttons gate;
    public Van_state van_state;
    public Animator van;

    private float time = 2.5f;
    private bool checkTime;

    public GUI_ButtonState Up;
    public GUI_ButtonState Down;
    public MapMove MM;

	/// <summary>
	/// Scroll speed per second during the reveal; it is negative so the map's y position falls
	/// toward MM.Min.
	/// </summary>
	private const float SPEED = -100;
    public Text openWorldText;
    public Transform cam;
	public Image[] LevelSprite;
    public GUI_MapData GMD;
	public BackgroundController BC;
	public GUI_Map_OpenWorld OW;
	public GUI_Map_FreeWorld GMFW;
    public LoaderBar loaderBar;


    /// <summary>
    /// First pack of the world whose open-world window was shown; UnlockWorldStar opens this pack.
    /// </summary>
    public static int packSelected;
    /// <summary>
    /// Last pack clicked in LevelSelect; PlayWorld limits its search to this pack.
    /// </summary>
    public static int packSelectedForPlay;

    /// <summary>
    /// True while the reveal runs; Update then scrolls automatically instead of reading input.
    /// </summary>
    bool untorial;
	public GameObject[] hidenObj;
    public GameObject trophies;
    public GameObject receiptHelp;
    public GUI_ButtonState receiptsButton;

    public Trophies_GUI trophiesGUI;

    void Awake()
	{

        gate = this;
        // Reset on each map load; LevelSelect reads this flag to choose the open-world window over
        // the lock windows.
        LVL.gate.OpenWorldTime = false;
		// Once total stars reach the second world's cost, the reveal plays; StopAnimation sets
		// MapAnimStarted so later loads skip it.
		if(LVL.gate.GetAllStars()>= LVL.gate.WorldCost[1] && !LVL.MapAnimStarted)
		{
			StartAnimation();
		}

        // The receipts popup appears when every level is open, the receipt count is between 1 and
        // 4, and the popup has not been dismissed.
        if (LVL.gate.AllLevelsOpen() && LVL.gate.ReceiptsCount != 5 && LVL.gate.ReceiptsCount > 0 && !LVL.hasReceiptsShowed)
        {
            GMD.hasReceipts.SetActive(true);
        }
    }

    public int GetPackForPlay ()
    {
        return packSelectedForPlay;
    }


	/// <summary>
	/// Example with 4 packs per world and pack 6: the world is 6 / 4 = 1 and its first pack is 1 *
	/// 4 = 4. If the stars reach WorldCost[1] or pack 4 is open, an open pack 6 shows its level
	/// list; otherwise the open-world window or a lock window appears. Pack 0 always shows its
	/// level list.
	/// </summary>
	public void LevelSelect(int pack)
    {
        // Clicks are ignored while the options window is open.
        if (GMD.Options.activeInHierarchy)
            return;

        AudioManager.gate.PlaySound(AudioKeys.click);

        packSelectedForPlay = pack;
        if (pack > 0)		// current pack
        {
            // A world counts as reachable when the star total covers its cost or its first pack is
            // already open.
            if (LVL.gate.GetAllStars() >= LVL.gate.WorldCost[pack / LVL.gate.PacksInWorld] ||
               LVL.gate.LevelOpen[pack / LVL.gate.PacksInWorld * LVL.gate.PacksInWorld, 0])
            {
                if (LVL.gate.LevelOpen[pack, 0])
                {
                    LVL.gate.PackSelect = pack;
                    GMD.LevelSelect.SetActive(true);
                    GMD.buttonPlay.SetActive(false);
                }
                else
                {
                    if (LVL.gate.OpenWorldTime)
                    {
                        GMD.openWorldWindow.SetActive(true);
                        // The name key uses the one-based world number; for example, world 1 gives
                        // "map_txt_pack02_name".
                        openWorldText.text = Localizator.GetRegexText("map_btn_open", "%s",
                            Localizator.GetText("map_txt_pack0" + (pack / LVL.gate.PacksInWorld+1) + "_name"));
                        // Rounds down to the world's first pack; for example, pack 6 with 4 packs
                        // per world gives 6 - 2 = 4.
                        packSelected = pack - (pack % LVL.gate.PacksInWorld);
                    }
                    else
                    {
                        if (LVL.gate.LevelOpen[pack / LVL.gate.PacksInWorld * LVL.gate.PacksInWorld, 0])
                        {
                            GMD.LockPack.SetActive(true);
                        }
                        else
                        {
                            // Stores the world so UnlockWorld knows which world to open and which
                            // price to charge.
                            OW.worldClicked = pack / LVL.gate.PacksInWorld;
                            GMD.LockWorld.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                if (LVL.gate.OpenWorldTime)
                {
                    GMD.openWorldWindow.SetActive(true);
                    openWorldText.text = Localizator.GetRegexText("map_btn_open", "%s",
                        Localizator.GetText("map_txt_pack0" + (pack / LVL.gate.PacksInWorld + 1) + "_name"));
                    packSelected = pack - (pack % LVL.gate.PacksInWorld);
                }
                else
                {
                    // On mobile, an unreachable world shows LockPack instead of the world purchase
                    // window.
                    if (!Status.isMobile)
                    {
                        OW.worldClicked = pack / LVL.gate.PacksInWorld;
                        GMD.LockWorld.SetActive(true);
                    }
                    else
                        GMD.LockPack.SetActive(true);
                }
            }
        }
        else						// main pack 
        {
            LVL.gate.PackSelect = 0;
            GMD.LevelSelect.SetActive(true);
            GMD.buttonPlay.SetActive(false);
        }
		// Refreshes the background after PackSelect may have changed.
		BC.SetBackground();
    }

	public void LoadLevel(int lvl)
	{		
        // A tile counts as open only when its image shows the open-level sprite, which
        // GUI_Map_Level sets from LevelOpen.
        if (LevelSprite[lvl].sprite == GMD.LevelOpen)
        {

            LVL.gate.LevelSelect = lvl;
            
            LVL.gate.SetLevelWay(LVL.gate.LevelSelect);
            if (LVL.gate.IsLevelBuyed())
            {
                // Only the first level of a pack goes through the dialogue scene, and only when
                // DialogueTime agrees.
                if (LVL.gate.LevelSelect == 0 && LVL.gate.DialogueTime())
                {
                    loaderBar.LoadLevel(Scenes.dialogue);
                }
                else
                {
                    loaderBar.LoadLevel(null);
                }

                // Set here and cleared again by Play.
                LVL.gate._selected = true;
            }
            else
                GMFW.ShowWindow(true);
        }
        else
        {
            GMD.LockLevel.SetActive(true);
        }
	}

	public void Cancel()
	{
		GMD.LevelSelect.SetActive(false);
		GMD.buttonPlay.SetActive(true);
	}

	/// <summary>
	/// Every level of each pack in the earlier worlds is opened, plus the first level of this
	/// world's first pack, and the world's price is taken from Money. Example with 4 packs per
	/// world and worldClicked 2: packs 0 to 7 open fully and LevelOpen[8, 0] is set.
	/// </summary>
	public void UnlockWorld()
	{
        for (int i = 0; i < LVL.gate.PacksInWorld * OW.worldClicked; i++)
            for (int j = 0; j < LVL.gate.LevelsInPack; j++)
                LVL.gate.LevelOpen[i, j] = true;
        
        LVL.gate.LevelOpen[LVL.gate.PacksInWorld*OW.worldClicked, 0] = true;
        LVL.gate.Money -= OW.prices[OW.worldClicked];

        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveShop();
        ProfilerSaver.SaveFile();

		GMD.Thanks.SetActive(true);
	}
    /// <summary>
    /// Opens the first level of the pack stored in packSelected, saves, and reloads the map so its
    /// tiles are rebuilt.
    /// </summary>
    public void UnlockWorldStar()
    {
        LVL.gate.LevelOpen[packSelected, 0] = true;
        LVL.gate.PackSelect = packSelected;

        ProfilerSaver.SaveLevels();
        ProfilerSaver.SaveFile();
        SceneManager.LoadScene(Scenes.map);
        // SceneManager.LoadScene finishes in the next frame, so this line still runs in the
        // current scene.
        LVL.gate.NextPackOpen = false;
    }

    public void Thanks()
    {
        SceneManager.LoadScene(Scenes.map);
    }

    public void HideLock()
	{
		GMD.LockLevel.SetActive(false);
		GMD.LockPack.SetActive(false);
		GMD.LockWorld.SetActive(false);
    }

    /// <summary>
    /// Continues from the furthest open level. GetLevelMax gets the pack range from VaneInWord*8 to
    /// VaneInWord*8+8 (for example 8 to 16 when VaneInWord is 1) and returns a pack and a level.
    /// </summary>
    public void Play()
    {
        if (GMD.Options.activeInHierarchy)
            return;

        LVL.gate._selected = false;

        int[] lastOpen = LVL.gate.GetLevelMax(LVL.gate.VaneInWord*8, LVL.gate.VaneInWord * 8 + 8);
        

        // When the returned pack is at or past PackCount, the last level of the last pack is used.
        if(lastOpen[0] < LVL.gate.PackCount)
        {
            LVL.gate.PackSelect = lastOpen[0];
            LVL.gate.LevelSelect = lastOpen[1];
            LVL.gate.SetLevelWay(LVL.gate.LevelSelect);

        }
        else
        {
            LVL.gate.PackSelect = LVL.gate.PackCount - 1;
            LVL.gate.LevelSelect = LVL.gate.LevelsInPack - 1;
            LVL.gate.SetLevelWay(LVL.gate.LevelSelect);
        }

        if (LVL.gate.IsLevelBuyed())
        {
            if (LVL.gate.DialogueTime())
            {
                loaderBar.LoadLevel(Scenes.dialogue);
            }
            else
            {
                loaderBar.LoadLevel(null);
            }
        }
        else
            GMFW.ShowWindow(true);

    }

    /// <summary>
    /// Works like Play, but searches only the pack chosen in LevelSelect.
    /// </summary>
    public void PlayWorld()
    {
        if (GMD.Options.activeInHierarchy)
            return;

        int[] lastOpen = LVL.gate.GetLevelMax(packSelectedForPlay, packSelectedForPlay+1);


        if (lastOpen[0] < LVL.gate.PackCount)
        {
            LVL.gate.PackSelect = lastOpen[0];
            LVL.gate.LevelSelect = lastOpen[1];
            LVL.gate.SetLevelWay(LVL.gate.LevelSelect);

        }
        else
        {
            LVL.gate.PackSelect = LVL.gate.PackCount - 1;
            LVL.gate.LevelSelect = LVL.gate.LevelsInPack - 1;
            LVL.gate.SetLevelWay(LVL.gate.LevelSelect);
        }

        if (LVL.gate.IsLevelBuyed())
        {
            if (LVL.gate.DialogueTime())
            {
                loaderBar.LoadLevel(Scenes.dialogue);
            }
            else
            {
                loaderBar.LoadLevel(null);
            }
        }
        else
            GMFW.ShowWindow(true);
    }

    public void Exit()
    {
        // Saves the whole profile before going back to the main menu.
        ProfilerSaver.SaveAll();
        SceneManager.LoadScene(Scenes.mainMenu);
    }


	void Update () 
	{
        if (!untorial)
        {

            // Down is disabled at or above MM.Max and Up at or below MM.Min, so neither button can
            // push the map past its limits.
            if (MM.maps[0].anchoredPosition.y >= MM.Max)
            {
                Down.enabled = false;
            }
            else
            {
                Down.enabled = true;
            }
            if (MM.maps[0].anchoredPosition.y <= MM.Min)
            {
                Up.enabled = false;
            }
            else
            {
                Up.enabled = true;
            }


            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                // The wheel delta is scaled by MM.speed and added to the current y.
                MM.SetPosition(MM.maps[0].anchoredPosition.y + (Input.GetAxis("Mouse ScrollWheel")) * MM.speed);
            }
        }
        else
        {
			// At SPEED -100 the map moves 100 units down per second; the reveal ends once y
			// reaches MM.Min.
			MM.SetPosition(MM.maps[0].anchoredPosition.y + SPEED * Time.deltaTime);
			if(MM.maps[0].anchoredPosition.y <= MM.Min)
			{
				StopAnimation();
			}
		}

	}

	/// <summary>
	/// Shows the first-world window and hides every object in hidenObj; StopAnimation shows them
	/// again.
	/// </summary>
	public void StartAnimation()
	{
		untorial = true;
		GMD.openWorldFirstWindow.SetActive(true);
		for(int i=0;i<hidenObj.Length;i++)
		{
			hidenObj[i].SetActive(false);
		}
	}
	public void StopAnimation()
	{
		untorial = false;
        // Marked so later loads of the map skip the reveal.
        LVL.MapAnimStarted = true;
		GMD.openWorldFirstWindow.SetActive(false);
		for(int i=0;i<hidenObj.Length;i++)
		{
			hidenObj[i].SetActive(true);
		}
	}
    private void Start()
    {
        // With trophies off, the trophy button is hidden; otherwise Trophies_GUI.Check runs.
        if (!Status.useTrophies)
        {
            trophies.SetActive(false);
        }
        else
        {
            trophiesGUI.Check();
        }
    }

    public void OpenTrophies()
    {
        // Records the map as the scene the trophies screen was opened from.
        Status.previousScene = Scenes.map;
        SceneManager.LoadScene(Scenes.trophies);
    }

    public void OpenTutorial()
    {
        // The tutorial plays as pack 0, level 0, so the selection and level way are reset first.
        LVL.gate.PackSelect = 0;
        LVL.gate.LevelSelect = 0;
        LVL.gate.SetLevelWay(0);
        Status.previousScene = Scenes.map;
        SceneManager.LoadScene(Scenes.tutorial);
    }

    public void OpenReceipts()
    {
        // With no receipts, a help window opens instead of the receipts scene.
        if (LVL.gate.ReceiptsCount < 1) { receiptHelp.SetActive(true); return; }
        Status.previousScene = Scenes.map;
        SceneManager.LoadScene(Scenes.receipts);
    }

    public void HideHasReceipts ()
    {
        GMD.hasReceipts.SetActive(false);
        // Keeps Awake from showing the popup again while this flag stays true.
        LVL.hasReceiptsShowed = true;
    }
}
