using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The jobs of the level scenes: playing on both boards, hints, pause and resume, mobile taps, tutorials, the mini game and the recipes room.</summary>
public class LevelJobTests
{
    const string Level0 = Map + "click GUI_Map_Buttons.Play\nwait 3\nkey Keypad0\nwait 3\n"; // the first dialogue (ended by its key), then the level
    const string Closed = Level0 + "click Tutorial_Controller.fTutorialClose\n";
    const string Level4 = Map + "key Keypad2\nwait 2\nclick GUI_Map_Buttons.Play\nwait 3\n"; // the cheat finishes pack 0; Play opens pack 1 level 0
    const string Finish = "wait 4\nclick Griddle_Button_Menu.ShowFinish\nclick Trophies_GUI.NextTrophie\nwait 2\n";

    static readonly string[] Picture0 = { ".....##...", ".....##...", ".....#....", ".....##...", ".....##...", ".....##...", "..######..", ".#########", "...####...", ".....##..." };
    static readonly string[] Picture4 = { "..#..#....", ".#..#.....", "..#..#....", "#######...", "#########.", "#######.#.", "#######.#.", "#########.", ".#####....", "########.." };

    /// <summary>A left drag along each painted run of the rows from the first given: Griddle cells X=x;Y=y, or each cell row_column of the cells board.</summary>
    static string Paint(string[] picture, bool cells = false, int first = 0)
    {
        string s = "";
        for (int y = first; y < picture.Length; y++)
            for (int a = picture[y].IndexOf('#'); a >= 0; a = picture[y].IndexOf('#', a))
            {
                int b = a;
                while (b + 1 < picture[y].Length && picture[y][b + 1] == '#') b++;
                s += cells ? "drag 0 " + string.Join(" ", Enumerable.Range(a, b - a + 1).Select(x => y + "_" + x)) + "\nwait 0.3\n"
                           : $"drag 0 X={a};Y={y} X={b};Y={y}\n";
                a = b + 1;
            }
        return s;
    }

    [Fact]
    public void LevelPlayedByDragsWithAnErrorEndsWithStarsMoneySavedAndTheNextLevel()
    {
        string save = Game.NewFolder();
        string shown = Game.Play(Level4 + "drag 0 X=9;Y=0\n" + Paint(Picture4) + "board\n" + Finish + "show FinishWindow", save, Game.Data(cheats: true));
        Assert.Contains("board 10x10 finished\n..#..#...x  1* 1*", shown); // the wrong cell crossed
        Assert.Matches("Mistakes \"1\"[\\s\\S]*StarLit2\n  StarLit3 \\(hidden\\)", shown); // one error: two stars
        Game.More("click Griddle_Button_Menu.NextLevel\nwait 3");
        Assert.Equal("Levels/Pack_0/Level_5", LVL.gate.LevelWay);
        int money = LVL.gate.Money;
        LVL.gate.Money = LVL.gate.LevelStars[1, 0] = 0; // the next start must read them back from the save
        Game.Play(Menu, save);
        Assert.Equal((2, money), (LVL.gate.LevelStars[1, 0], LVL.gate.Money));
    }

    [Fact]
    public void HintWithNoneLeftOpensTheBuyWindowThenBoughtWithMoneyAndUsed()
    {
        string shown = Game.Play(Closed + "click Griddle_Button_Toltip.fToltipLine\nclick GriddleBuyHint.fBuyHints\nshow", data: Game.Data(cheats: true));
        Assert.Matches("window: BuyHintsWindow[\\s\\S]*window: NoMoneyWindow", shown);
        shown = Game.More("click NoMoneyWindow/GameObject.SetActive False\nkey Keypad1\nclick GriddleBuyHint.fBuyHints\nshow BuyHintsWindow\nshow HintLine");
        Assert.Matches("You have 49700 coins[\\s\\S]*Count \"1\"", shown); // 50000 added, 300 paid
        shown = Game.More("click Griddle_Button_Menu.ShowBuyHintsWindow False\n" // its Cancel also ends the pause
            + "click Griddle_Button_Toltip.fToltipLine\nwait 1\nboard\nshow HintLine");
        Assert.Matches("x#########  9\\*[\\s\\S]*Count \"0\"", shown); // the line that needed most opened
    }

    [Fact]
    public void LevelLeftToTheMapResumesAsItWasAndRestartClearsIt()
    {
        Game.Play(Map + "key Keypad2\nwait 2\nkey Keypad4\nclick GUI_Map_Buttons.Play\nwait 3\n"
            + "drag 0 X=9;Y=0\ndrag 0 X=0;Y=3 X=6;Y=3\nclick Griddle_Button_Toltip.fToltipOne\nwait 3", data: Game.Data(cheats: true));
        string before = Game.More("board");
        int time = Griddle.gate.playTime;
        string shown = Game.More("click Griddle_Button_Menu.ShowMenu True\nshow\nclick Griddle_Button_Menu.ShowToMapWindow True\n"
            + "click Griddle_Button_Menu.ToMap\nwait 2\nshow\nclick GUI_Map_Buttons.Play\nwait 3\nboard");
        Assert.Matches("window: PauseMenu[\\s\\S]*scene: Map", shown);
        Assert.EndsWith(before, shown);
        Assert.True(Griddle.gate.errors == 1 && Griddle.gate.usedHints == 1 && Griddle.gate.playTime >= time && time > 0);
        shown = Game.More("click Griddle_Button_Menu.ShowMenu True\nclick Griddle_Button_Menu.ShowRestartWindow True\nclick Griddle_Button_Menu.Restart\nwait 3\nboard");
        Assert.DoesNotContain("#", shown);
        Assert.Equal(0, Griddle.gate.errors);
    }

    [Fact]
    public void MobileTapCyclesPaintCrossAndEmpty()
    {
        const string Tap = "mouse down 0 X=5;Y=0\nmouse up 0 X=5;Y=0\nwait 0.5\nboard\n";
        string shown = Game.Play(Closed + Tap + Tap + Tap, data: Game.Data("googleplay_freemium"));
        Assert.True(Status.isMobile);
        int paint = shown.IndexOf(".....#....  2"), cross = shown.IndexOf(".....x....  2"), empty = shown.LastIndexOf("board 10x10\n..........  2");
        Assert.True(paint > 0 && cross > paint && empty > cross, shown);
        Game.More("pointer down ZoomerLeft\nwait 1\npointer up ZoomerLeft\nwait 1"); // the number desk out and back: its borders show again
        var borders = ((Component)Program.Find("Griddle_ZoomerNumberRenderer")).GetComponentsInChildren<SpriteRenderer>();
        Assert.NotEmpty(borders);
        Assert.All(borders, b => Assert.Equal(1, b.sortingOrder));
    }

    [Fact]
    public void CellsBoardPaintsCrossesClearsResumesAndFinishes()
    {
        string shown = Game.Play(Level0 + "drag 1 0_0 0_1 0_2 0_3 0_4\nwait 0.3\ndrag 1 0_0 0_1\nwait 0.3\nboard", board: "cells");
        Assert.True(Audio_GriddleMusick.gate != null); // the dialogue's music kept, not the scene's second one that went
        Assert.Contains("..xxx.....  2\n", shown); // crossed, then the crossed ones cleared
        shown = Game.More("drag 0 0_5 0_6\nwait 1\nclick PauseMenuController.EnableToMapWindow True\nclick PauseMenuController.ToMap\nwait 2\nclick GUI_Map_Buttons.Play\nwait 3\nboard");
        Assert.Contains("xxxxx##xxx  2*\n", shown); // the row done and confirmed, kept over the map
        shown = Game.More(Paint(Picture0, cells: true, first: 1) + "wait 1\nshow");
        Assert.Contains("window: FinishWindow", shown);
        Assert.Contains("Header \"Level 1 complete!\"", shown);
    }

    [Fact]
    public void PcTutorialRunsFromItsFirstSlideToItsLastAndTheHintsTutorialGivesTheStudentTrophy()
    {
        const string Ok = "click Tutorial_Controller.fNextSlide\n";
        string shown = Game.Play(Level0 + "click Tutorial_Controller.fTutorialStart\nshow TutorialUI\n" + Ok + "wait 3\n");
        Assert.DoesNotContain("Cell [Paint]", Game.More("show")); // the second slide's cell blinks ten times, then stops
        shown += Game.More(Ok + Ok + Ok
            + "drag 0 X=5;Y=0 X=5;Y=9\ndrag 0 X=6;Y=0 X=6;Y=1\ndrag 0 X=6;Y=3 X=6;Y=9\nwait 0.5\n" + Ok
            + "drag 0 X=1;Y=7 X=9;Y=7\nwait 0.5\ndrag 1 X=6;Y=2\nwait 0.5\ndrag 1 X=8;Y=4\nwait 0.5\n" + Ok
            + "mouse down 0 X=7;Y=0\nmouse down 0 X=7;Y=4\nmouse down 1 X=7;Y=4\nmouse up 0 X=7;Y=4\nmouse up 1 X=7;Y=4\nwait 0.5\n" // a line of five cancelled
            + "drag 0 X=3;Y=8\nwait 0.5\n" + Ok + "drag 0 X=2;Y=6 X=4;Y=6\ndrag 0 X=7;Y=6\nwait 0.5\n" + Ok
            + "drag 1 X=0;Y=0 X=4;Y=0\ndrag 1 X=7;Y=0 X=9;Y=0\nwait 0.5\n" + Ok + Ok + "show TutorialUI\n" + Ok);
        Assert.Contains("Text \"Welcome! Let's solve your first picture together.\"", shown);
        Assert.Contains("Text \"That's all. Have fun!\"", shown);
        // The second level's hints tutorial: paint, wait for the bonus hint, use it, open the shop; its end gives the trophy.
        shown = Game.More("drag 0 X=4;Y=8\n" + Finish + "click Griddle_Button_Menu.NextLevel\nwait 3\n" + Ok
            + "drag 0 X=6;Y=2 X=6;Y=9\ndrag 0 X=6;Y=0\ndrag 0 X=2;Y=3 X=5;Y=3\ndrag 0 X=7;Y=3\nwait 2\n" + Ok
            + "click Griddle_Button_Toltip.fToltipOne\nwait 1\n" + Ok + Ok + "click Griddle_Button_Toltip.fToltipLine\n" + Ok + Ok + Ok
            + "show TutorialUI\n" + Ok + "click Griddle_Button_Menu.ShowBuyHintsWindow False\n" // the shop it opened closed, then to the map
            + ToMap + "wait 2\nshow");
        Assert.Contains("Tutorial complete! You earned the Student trophy.", shown);
        Assert.Contains("Name \"Student\"", shown); // the map shows the trophy earned
    }

    /// <summary>The thirty-second level finished (the cheat finishes packs 0-7 first), then the mini game after it won by matching the pairs.</summary>
    static string MiniGameWon() => Map + string.Concat(Enumerable.Repeat("key Keypad2\nwait 2\n", 8))
        + "pointer up Pack_7\nclick GUI_Map_Buttons.LoadLevel 3\nwait 3\nkey Keypad0\n" + Finish + "show Header\nclick Griddle_Button_Menu.NextLevel\nwait 2\nshow\n"
        + "click MiniGame_MenuPause.ShowRules False\n" + string.Concat(Enumerable.Range(0, 6).Select(i =>
            $"mouse down 0 Card_{i}(Clone)@1\nmouse up 0 Card_{i}(Clone)@1\nmouse down 0 Card_{i}(Clone)@2\nmouse up 0 Card_{i}(Clone)@2\nwait 1\n")) + "wait 3\n";

    [Fact]
    public void MiniGameAfterTheThirtySecondLevelIsWonByMatchingCardsAndSaved()
    {
        string save = Game.NewFolder();
        string shown = Game.Play(MiniGameWon() + "show", save, Game.Data(cheats: true));
        Assert.Contains("\"Level 32 complete!\"", shown);
        Assert.Contains("scene: MiniGame\n", shown);
        Assert.Contains("ReceiptName \"Berry pie\"", shown);
        Game.Play(Menu, save);
        Assert.True(LVL.gate.MiniGame[0]);
    }

    [Fact]
    public void RecipesRoomShowsTheRecipeOfTheMiniGameWon()
    {
        Game.Play(MiniGameWon() + string.Concat(Enumerable.Repeat("click MiniGame_Controller.Finish\n", 3)) + "wait 20", data: Game.Data(cheats: true)); // its OK, the two trophies', then the map's first-world-open scroll
        Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string shown = Game.More("click GUI_Map_Buttons.OpenReceipts\nwait 1\nshow");
        Assert.Contains("Page_1 [Recipe1]", shown);
        Assert.Contains("Berry pie", shown);
    }
}
