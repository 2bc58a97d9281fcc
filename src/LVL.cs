/*
 * Holds the player's progression state in one shared instance, gate. That state covers which
 * levels are open, bought, starred and timed, money, lives and hints, and which mini-games and
 * dialogues are done. The grids are indexed [pack, level]. Packs are grouped into worlds of
 * PacksInWorld packs, so dividing a pack index by PacksInWorld gives its world and the remainder
 * gives its place within that world. The grids and most arrays are left null here, so they must be
 * assigned before any member indexes them. Several query methods also write LastPackOpen while
 * they scan, so calling them changes state.
 */
using UnityEngine;

public class LVL
{
    public bool[,] LevelBuyed;
	/// <summary>
	/// Single shared instance read and written by the profiler classes and by SetAnim.
	/// </summary>
	public static readonly LVL gate = new LVL();
	public static readonly int StarsCount = 3;
	public static bool MapAnimStarted = false;
    public bool[] animeDone = new bool[41];
	public bool[,] LevelOpen 
    {
        get
        {
            return levelOpen;
        }
        set
        {
            levelOpen = value;
        }
    }

    public int[,] LevelStars;
    public int[,] LevelBestTime;

    public int PackCount;
    public int LevelsInPack;
    public int PacksInWorld;

    public int LastPackOpen;
    public int OldPackOpen;

    public int PackToPlayNow;
    public int PackToPlayPast;
    public int WordPast;

    public bool NextPackOpen;

    public bool _selected;
    public bool WordFirstEnter = true;

    public bool OpenWorldTime;
    public int PackSelect;
    public int LevelSelect;
    public int[] WorldCost;
    public int VaneInWord;
    public int BacksInWorld;

    public bool NextPackAnim;

    /// <summary>
    /// Checks only the first pack of each world (0, PacksInWorld, 2*PacksInWorld and so on). For
    /// example, with PackCount 16 and PacksInWorld 8, it tests packs 0 and 8 at level 0.
    /// </summary>
    public int WorldOpens
    {
        get
        {
            int worlds = 0;
            for (int i = 0; i < PackCount; i+=PacksInWorld)
            {
                if (LevelOpen[i, 0])
                    worlds++;
            }
            return worlds;
        }
    }

    public int Money;
    public int Lifes;
    public int LifesMax;
    public int Mistakes;
    public int StartMistakes;
    public int[] Hints;
    public bool[] Dialogues;

    public bool[] MiniGame;
	public int[] LevelsOfMiniGame;
	public int[] LevelMax
	{
		get
		{
			// Returns a fresh {PackCount, 0} on every call without scanning anything.
			return new int[] { PackCount, 0};
		}
	}
	public int CurrentMiniGame
	{
		get
		{
			for (int i = 0; i < LevelsOfMiniGame.Length; i++) 
			{
				// Matches the flat index of the current world's first level. For example, with
				// world 1, 8 packs and 5 levels, the target is 40; -1 means no entry matched.
				if (LevelsOfMiniGame[i] == (GetCurrentWorld() * PacksInWorld * LevelsInPack))
				{
					return i;
				}
			}
			Debug.Log("MiniGame pack not found");
			return -1;
		}
	}
	public int ReceiptsCount
	{

		get
		{
			int won = 0;
			for (int i = 0; i < MiniGame.Length; i++) 
			{
				if (MiniGame[i])
					won++;
			}
			return won;
		}
	}
	public static bool hasReceiptsShowed = false;
    public DialogueTime[] PacksOfDialogues;

    public System.DateTime NewLife;
    public System.TimeSpan[] NewLifeConst;

    public bool tutorialDone;

    public void SetLevelWay(int lvl)
    {
        // With PacksInWorld 8, LevelsInPack 5, PackSelect 10 and lvl 2, this gives Pack_1 and
        // Level_12, since 10/8 = 1 and 2 + 5*(10%8) = 12.
        LevelWay = "Levels/Pack_" + (PackSelect / PacksInWorld) + "/Level_" + (lvl + LevelsInPack * (PackSelect % PacksInWorld));
    }
    public int GetAllStars()
    {
        int stars = 0;
        for (int i = 0; i < PackCount; i++)
        {
            for (int k = 0; k < LevelsInPack; k++)
            {
                stars += LevelStars[i, k];
            }
        }
        return stars;
    }
    /// <summary>
    /// Marks entries 0 to 39 done, then clears the mark for each pack whose level 1 is open; it
    /// reads through gate, not this.
    /// </summary>
    public void SetAnim()
    {
        for (int i = 0; i < 40; i++)
        {
            animeDone[i] = true;
        }
        for (int i = 0; i < gate.PackCount; i++)
        {
            if (gate.LevelOpen[i, 1])
                animeDone[i] = false;
        }
    }

    public int GetLastPack()
    {
       return PackSelect % (PacksInWorld);
    }

    public int GetAllStars(int min, int max)
    {
        int stars = 0;
        for (int i = min; i < max; i++)
        {
            for (int k = 0; k < LevelsInPack; k++)
            {
                stars += LevelStars[i, k];
            }
        }
        return stars;
    }

    /// <summary>
    /// Advances one level and wraps to level 0 of the next pack after the last level; with
    /// LevelsInPack 5, (3, 4) becomes (4, 0).
    /// </summary>
    public void NextLevel(int pack, int lvl)
    {      
        lvl++;
        if (lvl > LevelsInPack - 1)
        {           
            pack++;
            lvl = 0;
            gate._selected = true;
            // For the listed pack indices, PackSelect is left unchanged and only NextPackOpen is
            // raised; for any other pack, the selection moves to it.
            if (pack == 8 || pack == 16 || pack == 24 || pack == 32 || pack == 40)
            {
                NextPackOpen = true;
            }
            else
            {
                NextPackOpen = false;
                PackSelect = pack;
            }
        }       
        OldPackOpen = LastPackOpen;
        LastPackOpen = pack;
        // Level 0 of a pack that starts a world is not opened by this call.
        if (pack % PacksInWorld == 0 && lvl == 0) { }
        else
        LevelOpen[pack, lvl] = true;
    }

    public bool AllLevelsOpen()
    {
        // Calls GetLevelMax twice, and each call rewrites LastPackOpen.
        return (GetLevelMax()[0] == PackCount - 1) && (GetLevelMax()[1] == LevelsInPack - 1);
    }
    /// <summary>
    /// Scans packs in order and tracks the last open [pack, level]. On a closed level, if one to
    /// three levels of that pack were open before it, the last open one is recorded. Outside the
    /// listed pack indices that record is returned at once; otherwise it is kept and replaces the
    /// plain maximum at the end. With nothing open, the result is {PackCount, 0}.
    /// </summary>
    public int[] GetLevelMax()
    {
        int[] max = new int[] { PackCount, 0};      
        bool partlyOpen = false;
        int[] ex = new int[] { PackCount, 0 };
        for (int i = 0; i < PackCount; i++)
        {
            int k = 0;
            int openLevels = 0;        
            for (; k < LevelsInPack; k++)
            {
                if (LevelOpen[i, k] == true)
                {
                    max[0] = i;
                    max[1] = k;
                    openLevels++;              
                    LastPackOpen = i;
                }
               else
                {
                    if (openLevels < 4 && openLevels > 0)
                    {
                        ex[0] = i;
                        ex[1] = k - 1;
                        partlyOpen = true;
                        LastPackOpen = i;                       
                        if(i != 7 && i != 15 && i != 23 && i != 31 && i != 39)
                        {
                            return ex;
                        }
                    }
                }
            }          
        }
        if (partlyOpen) max = ex;
        return max;
    }

    /// <summary>
    /// Scans packs in [min, max) and stops at the first closed level, returning the last open level
    /// before it. If the first level checked is closed, the result is {PackCount, 0}.
    /// </summary>
    public int[] GetLevelMax(int min, int max)
    {
        int[] m = new int[] { PackCount, 0 };
        for (int i = min; i < max; i++)
        {
            for (int k = 0; k < LevelsInPack; k++)
            {
                if (LevelOpen[i, k])
                {
                    m[0] = i;
                    m[1] = k;
                    LastPackOpen = i;
                }
                else
                {
                    return m;
                }
            }
        }
        return m;
    }

    public bool MiniGameTime(int value)
    {
        for (int i = 0; i < LevelsOfMiniGame.Length; i++)
        {
            // True only for a mini-game whose trigger level equals value and that is not yet won.
            if (value == LevelsOfMiniGame[i] && MiniGame[i] == false)
            {
                return true;
            }
        }
        return false;
    }

    public bool DialogueTime()
    {
        for (int i = 0; i < PacksOfDialogues.Length; i++)
        {
            if (PackSelect == PacksOfDialogues[i].pack && LevelSelect == PacksOfDialogues[i].level && Dialogues[i] == false)
            {
                // An entry is due only once the entry before it is done, so dialogues play in
                // array order. The first matching unshown entry decides the result.
                if (i > 0)
                {
                    if (Dialogues[i - 1] == true)
                        return true;
                    else
                        return false;
                }
                else
                    return true;
            }
        }
        return false;
    }

    public int GetCurrentBack()
    {
        // With PacksInWorld 8 and BacksInWorld 2 there are 4 packs per back, so PackSelect 9 gives
        // back 2.
        return PackSelect / (PacksInWorld / BacksInWorld);
    }

    public int GetCurrentWorld()
    {
        // With PacksInWorld 8, PackSelect 6 gives 0 and PackSelect 7 gives 1, because the +1 is
        // applied before the integer division.
        return (PackSelect + 1) / (PacksInWorld);
    }

    public int GetMaxStarPerWorld()
    {
        // For example, 8 packs * 5 levels * 3 stars = 120.
        return PacksInWorld * LevelsInPack * StarsCount;
    }
    private bool[,] levelOpen;

    public string LevelWay = "Levels/Pack_0/Level_0";

    public string CurrentLevel;


    public bool IsLevelBuyed()
    {
        // Outside freemium mode every level counts as bought.
        if (Status.isFreemium == false)
            return true;
        return LevelBuyed[PackSelect, LevelSelect];
    }


    public void BuyLevel()
    {
        LevelBuyed[PackSelect, LevelSelect] = true;
    }

    public void BuyAll()
    {
        for (int i = 0; i < PackCount; i++)
        {
            for (int j = 0; j < LevelsInPack; j++)
            {
                LevelBuyed[i, j] = true;
            }
        }
    }
}
