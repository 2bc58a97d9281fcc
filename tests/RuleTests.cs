/*
 * Checks the rules under the menu jobs by calling the game's objects directly: the save text
 * encryption, LVL.gate's level paths, pack and world opening, mini-game and dialogue timing,
 * trophy counters, the world price check, the recipe pages' ends and the Tutorial buttons. Most
 * tests first run a short session so the game is up, then set LVL.gate fields and call its
 * methods. The last three drive the map and menus through scripts instead.
 */
using Xunit;
using static Game;

/// <summary>The rules the jobs rest on: the save format, LVL's level, world, mini-game and dialogue rules, trophy counts; the world price check, the recipe pages' ends and the Tutorial buttons' level.</summary>
public class RuleTests
{
    [Fact]
    public void SaveTextRoundTripsThroughTheEncryption()
    {
        string text = "Anna 1200 Ёж";
        string hidden = Encrypter.Encrypt(text);
        // Each character becomes two, so the 12-character text, Cyrillic letters included, comes
        // back as 24 characters.
        Assert.Equal(text.Length * 2, hidden.Length);
        Assert.DoesNotContain("Anna", hidden);
        Assert.Equal(text, Decrypter.Decrypt(hidden));
    }

    [Fact]
    public void LevelFilesAreNumberedWithinTheirWorld()
    {
        Game.Play("wait 10");
        LVL.gate.PackSelect = 7;
        LVL.gate.SetLevelWay(3);
        // Pack 7, level 3 is expected as Level_31 of world 0, that is 7 × 4 + 3. Pack 8 starts
        // world 1 again from Level_0.
        Assert.Equal("Levels/Pack_0/Level_31", LVL.gate.LevelWay);
        LVL.gate.PackSelect = 8;
        LVL.gate.SetLevelWay(0);
        Assert.Equal("Levels/Pack_1/Level_0", LVL.gate.LevelWay);
    }

    [Fact]
    public void NextLevelOpensTheNextPackButNotTheNextWorld()
    {
        Game.Play("wait 10");
        // Winning level 1 of pack 0 opens level 2 of the same pack.
        LVL.gate.NextLevel(0, 1);
        Assert.True(LVL.gate.LevelOpen[0, 2]);
        LVL.gate.NextLevel(0, 3);
        // Winning the last level of pack 0 opens pack 1 and selects it; NextPackOpen stays false
        // within a world.
        Assert.True(LVL.gate.LevelOpen[1, 0]);
        Assert.Equal(1, LVL.gate.PackSelect);
        Assert.False(LVL.gate.NextPackOpen);
        LVL.gate.NextLevel(7, 3);
        // Winning the last level of pack 7 ends world 1. This sets NextPackOpen but leaves world
        // 2's first level closed, because worlds open by stars or coins.
        Assert.True(LVL.gate.NextPackOpen);
        Assert.False(LVL.gate.LevelOpen[8, 0]);
    }

    [Fact]
    public void MiniGameAndDialogueComeOnceAndInOrder()
    {
        Game.Play("wait 10");
        // 32 is expected to be a mini-game point and 33 not. Once MiniGame[0] is marked as won, 32
        // stops asking.
        Assert.True(LVL.gate.MiniGameTime(32));
        Assert.False(LVL.gate.MiniGameTime(33));
        LVL.gate.MiniGame[0] = true;
        Assert.False(LVL.gate.MiniGameTime(32));

        DialogueTime second = LVL.gate.PacksOfDialogues[1];
        LVL.gate.PackSelect = second.pack;
        LVL.gate.LevelSelect = second.level;
        // At the second dialogue's own pack and level, it waits until the first dialogue has been
        // seen, and it comes only until it is marked seen.
        Assert.False(LVL.gate.DialogueTime());
        LVL.gate.Dialogues[0] = true;
        Assert.True(LVL.gate.DialogueTime());
        LVL.gate.Dialogues[1] = true;
        Assert.False(LVL.gate.DialogueTime());
    }

    [Fact]
    public void NoLevelChosenOnTheMapStartsTheSecondDialogue()
    {
        Game.Play("wait 10");
        LVL.gate.Dialogues[0] = true;
        // With the first dialogue seen, no pack and level pair asks for a dialogue through
        // DialogueTime.
        for (LVL.gate.PackSelect = 0; LVL.gate.PackSelect < LVL.gate.PackCount; LVL.gate.PackSelect++)
            for (LVL.gate.LevelSelect = 0; LVL.gate.LevelSelect < LVL.gate.LevelsInPack; LVL.gate.LevelSelect++)
                Assert.False(LVL.gate.DialogueTime());
    }

    [Fact]
    public void TrophiesCountStarsWorldsAndLevelsWithoutHints()
    {
        Game.Play("wait 10");
        LVL.gate.LevelStars[0, 0] = 3;
        LVL.gate.LevelStars[0, 1] = 2;
        LVL.gate.LevelStars[3, 2] = 3;
        TrophiesController.AddStars();
        Assert.Equal(6, TrophiesController.trophies[5].amount);
        Assert.Equal(6, TrophiesController.trophies[17].amount);

        LVL.gate.PackSelect = 7;
        LVL.gate.LevelSelect = 2;
        // Pack 7 level 2 adds nothing to trophy 0, while pack 7 level 3, the world's last level,
        // adds one.
        TrophiesController.AddLevel();
        Assert.Equal(0, TrophiesController.trophies[0].amount);
        LVL.gate.LevelSelect = 3;
        TrophiesController.AddLevel();
        Assert.Equal(1, TrophiesController.trophies[0].amount);

        // Each level won without a hint adds one to trophy 14; a level with a hint,
        // CheckUnHint(1), sets it back to 0.
        TrophiesController.CheckUnHint(0);
        TrophiesController.CheckUnHint(0);
        Assert.Equal(2, TrophiesController.trophies[14].amount);
        TrophiesController.CheckUnHint(1);
        Assert.Equal(0, TrophiesController.trophies[14].amount);
    }

    [Fact]
    public void WorldBuyButtonChecksThePriceThatIsCharged()
    {
        Game.Play(Map);
        LVL.gate.Money = 13900;
        LVL.gate.LevelOpen[8, 0] = true; // two worlds open: world 3 costs 10,000 coins, world 4 15,000
        // 13,900 coins are short of world 4's 15,000, so Pack_24's buy button is disabled.
        Assert.Contains("BuyButton [btn_buy_disable]", Game.More("pointer up Pack_24\nshow LockWorldWindow"));
        // The trailing newline stops btn_buy from matching btn_buy_disable. World 3's 10,000 can
        // be paid from the same 13,900.
        Assert.Contains("BuyButton [btn_buy]\n", Game.More("click GUI_Map_Buttons.HideLock\npointer up Pack_16\nshow LockWorldWindow"));
    }

    [Fact]
    public void RecipePagesTurnBySwipesAndStopAtTheFirstAndLastWonPage()
    {
        Game.Play("wait 12\nclick GUI_MainMenu.Play\nwait 3", data: Game.Data("amazonappstore_premium")); // a mobile platform: the room swipes
        LVL.gate.MiniGame[1] = LVL.gate.MiniGame[3] = true; // the second and fourth mini games won
        // A left-to-right swipe turns back and stops at Page_2, the first won recipe.
        Assert.Contains("Page_2 [Recipe2]", Game.More("click GUI_Map_Buttons.OpenReceipts\nwait 1\ndrag 0 ScreenLeft ScreenRight\nshow"));
        // Two swipes forward stop at Page_4, the last won recipe, and go no further.
        Assert.Contains("Page_4 [Recipe4]", Game.More("drag 0 ScreenRight ScreenLeft\ndrag 0 ScreenRight ScreenLeft\nshow"));
    }

    [Fact]
    public void TutorialButtonsOpenTheFirstLevelAfterAnotherWasChosen()
    {
        string save = Game.NewFolder(), data = Game.Data(cheats: true);
        // Keypad2 finishes pack 0, so Play starts pack 1's level 0. The Tutorial button must still
        // load pack 0 level 0.
        Game.Play(Map + "key Keypad2\nwait 2\nclick GUI_Map_Buttons.Play\nwait 3\n" + ToMap + "wait 2\n", save, data); // pack 1 level 0 played
        Game.More("click GUI_Map_Buttons.OpenTutorial\nwait 2");
        Assert.Equal("Levels/Pack_0/Level_0", LVL.gate.LevelWay);
        // A fresh session on the same save plays the next chosen level, Level_4, before the Help
        // window's tutorial button is tried.
        Game.Play(Menu + "click GUI_MainMenu.Play\nwait 2\nclick GUI_Map_Buttons.Play\nwait 3\n" + ToMap + "wait 2\nclick GUI_Map_Buttons.Exit\nwait 1", save, data);
        Assert.Equal("Levels/Pack_0/Level_4", LVL.gate.LevelWay);
        Game.More("click GUI_Option.EnableHelp True\nclick HelpController.GoTutorial\nwait 2");
        Assert.Equal("Levels/Pack_0/Level_0", LVL.gate.LevelWay);
    }
}
