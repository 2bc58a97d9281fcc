/*
 * Keeps each trophy's progress in one static array indexed by trophy id and updates it from game
 * events. PrepareTrophies must run first to build the array. After that, each Add or Check method
 * raises or sets the amount of fixed trophy slots, reading level progress from LVL.gate, and
 * TrophieDone compares amount with amountToGet.
 */
using UnityEngine;

public class TrophiesController
{
    public static Trophie[] trophies;
    /// <summary>
    /// Records the hint count per pack and level for CheckUnHintWorld.
    /// </summary>
    public static int[,] usedHints = new int[40, 5];

    /// <summary>
    /// Places each entry at the index given by its id, so ids must be distinct and below t.Length;
    /// a duplicate id overwrites an earlier entry and leaves another slot null. Text keys end with
    /// the id number, e.g. id 3 reads achievements_txt_name_3.
    /// </summary>
    public static void PrepareTrophies(TrophieData[] t)
    {
        trophies = new Trophie[t.Length];
        for (int i = 0; i < t.Length; i++)
        {
            trophies[(int)t[i].id] = new Trophie();
            trophies[(int)t[i].id].name = Localizator.GetText("achievements_txt_name_" + (int)t[i].id);
            trophies[(int)t[i].id].description = Localizator.GetText("achievements_txt_description_" + (int)t[i].id);
            trophies[(int)t[i].id].rewardText = Localizator.GetText("achievements_txt_reward_" + (int)t[i].id);
            trophies[(int)t[i].id].amountToGet = t[i].amountToGet;
            trophies[(int)t[i].id].reward = t[i].reward;
            trophies[(int)t[i].id].sprite = t[i].sprite;
        }
    }

    public static bool TrophieDone(int key)
    {
        // Null slots count as not done.
        if (trophies[key] == null)
        {
            return false;
        }

        if (trophies[key].amount >= trophies[key].amountToGet)
        {
            return true;
        }

        return false;
    }

    public static void AddTrophie(int key, int value)
    {
        trophies[key].amount += value;
    }

    public static void AddLevel()
    {
        // Only finishing the last level of pack 7, 15, 23, 31 or 39 sets one of trophies 0 to 4.
        if (LVL.gate.LevelSelect == LVL.gate.LevelsInPack - 1)
        {
            switch (LVL.gate.PackSelect)
            {
                case 7:
                    trophies[0].amount = 1;
                    break;
                case 15:
                    trophies[1].amount = 1;
                    break;
                case 23:
                    trophies[2].amount = 1;
                    break;
                case 31:
                    trophies[3].amount = 1;
                    break;
                case 39:
                    trophies[4].amount = 1;
                    break;
            }
        }
    }

    public static void AddStars()
    {
        // Rebuilds the count from zero so repeated calls don't accumulate; each level with the
        // full StarsCount stars adds StarsCount, e.g. four such levels at 3 stars give 12 to
        // trophies 5, 11 and 17.
        trophies[5].amount = 0;
        trophies[11].amount = 0;
        trophies[17].amount = 0;

        for (int i = 0; i < LVL.gate.PackCount; i++)
        {
            for (int j = 0; j < LVL.gate.LevelsInPack; j++)
            {
                if (LVL.gate.LevelStars[i, j] == LVL.StarsCount)
                {
                    trophies[5].amount += LVL.StarsCount;
                    trophies[11].amount += LVL.StarsCount;
                    trophies[17].amount += LVL.StarsCount;
                }
            }
        }
    }

    public static void AddMoney(int value)
    {
        trophies[18].amount += value;
    }

    public static void AddKeys()
    {
    
    }

    public static void AddTime(int time)
    {
        if (time < 60)
        {
            trophies[6].amount = 1;
        }
    }

    public static void AddHints(int value)
    {
        trophies[10].amount += value;
        trophies[9].amount += value;
    }

    public static void CheckUnHint(int count)
    {
        // Before trophy 14 reaches its target, any hint resets the streak, e.g. amount 3 of 5 with
        // count 2 drops to 0; once the target is reached it keeps counting even when hints were
        // used.
        if (count > 0 && trophies[14].amount < trophies[14].amountToGet)
        {
            trophies[14].amount = 0;
        }
        else
        {
            trophies[14].amount++;
        }
    }

    public static void CheckUnHintWorld(int count)
    {
        usedHints[LVL.gate.PackSelect, LVL.gate.LevelSelect] = count;
        // For each world, counts levels that have at least one star and no recorded hints, and a
        // level never recorded counts as hint-free because the array starts at zero; with 8 packs
        // per world and 5 levels per pack, world 1 spans packs 8 to 15 and needs all 40 levels.
        for (int i = 0; i < LVL.gate.PackCount / LVL.gate.PacksInWorld; i++)
        {
            int value = 0;
            for (int j = LVL.gate.PacksInWorld * i; j < LVL.gate.PacksInWorld + LVL.gate.PacksInWorld * i; j++)
            {
                for (int k = 0; k < LVL.gate.LevelsInPack; k++)
                {
                    if (LVL.gate.LevelStars[j, k] > 0)
                    {
                        if (usedHints[j, k] == 0)
                        {
                            ++value;
                        }
                    }
                }
            }
            if (value == LVL.gate.LevelsInPack * LVL.gate.PacksInWorld)
            {
                trophies[13].amount = 1;
                break;
            }
        }
    }

    public static void AddMiniGame()
    {
        trophies[15].amount++;
        trophies[16].amount++;
        if (LVL.gate.ReceiptsCount == 5)
        {
            trophies[12].amount = 5;
        }
    }

    public static void AddTrophie()
    {
        // The count is rebuilt on each call, starting from 1 and adding one for each trophy that
        // TrophieDone reports.
        trophies[8].amount = 1;
        for (int i = 0; i < trophies.Length; i++)
        {
            if (TrophiesController.TrophieDone(i))
            {
                trophies[8].amount++;
            }
        }
    }

    public static void AddStudent()
    {
        trophies[7].amount++;
    }
}
