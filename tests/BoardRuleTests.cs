using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The rules the level jobs rest on: clue numbers from a level file, clue marking and errors, stars, level progress, line checks.</summary>
public class BoardRuleTests
{
    const string Map = "wait 12\nclick GUI_Profiler.Create\nclick GUI_MainMenu.Play\nwait 3\n";     // a fresh save on the map
    const string FirstLevel = Map + "click GUI_Map_Buttons.Play\nwait 3\nkey Keypad0\nwait 3\n";   // the first dialogue ended by its key
    const string Level3 = Map + "key Keypad2\nwait 3\npointer up Pack_0\nclick GUI_Map_Buttons.LoadLevel 3\nwait 5\n"; // 15x10, first pack
    const string Pack1 = Map + "key Keypad2\nwait 3\nclick GUI_Map_Buttons.Play\nwait 5\n";   // pack 1 level 0 (Level_4), errors count
    static string Cheats => Game.Data(cheats: true);

    static Line Line(string name) => (Line)Program.Find(name + "/Line");

    // ---------- clue numbers from a level file ----------

    [Theory]
    [InlineData("griddle", "0")]
    [InlineData("cells", "0*")]   // the cells board's empty line holds one 0, done from the start
    public void ClueNumbersAreThePictureRunsOfANonSquareLevel(string board, string empty)
    {
        string shown = Game.Play(Level3 + "board", data: Cheats, board: board);
        Assert.Contains("board 15x10\n", shown);
        Assert.Contains("...............  " + empty + "\n...............  5\n...............  9 1\n...............  13\n...............  2 10\n", shown);
        Assert.Contains("col 0: " + empty + "\ncol 1: 2\ncol 2: 4\ncol 3: 2 3\n", shown);
        Assert.Contains("col 14: 2 2\n", shown);
    }

    // ---------- clue marking and wrong cells on the Griddle board ----------

    [Fact]
    public void ClueIsMarkedWhenItsWholeRunIsPaintedAndNotBefore()
    {
        string shown = Game.Play(Level3 + "drag 0 X=5;Y=1 X=8;Y=1\ndrag 0 X=14;Y=2 X=14;Y=2\ndrag 0 X=3;Y=2 X=10;Y=2\nwait 1\nboard", data: Cheats);
        Assert.Contains(".....####......  5\n", shown);
        Assert.Contains("...########...#  9 1*\n", shown);
        shown = Game.More("drag 0 X=9;Y=1 X=9;Y=1\ndrag 0 X=11;Y=2 X=11;Y=2\nwait 1\nboard");
        Assert.Contains(".....#####.....  5*\n...#########..#  9* 1*\n", shown);
    }

    [Fact]
    public void FirstPackRefusesAStrokeOverAWrongCellWholeWithoutAnError()
    {
        string shown = Game.Play(Level3 + "drag 0 X=10;Y=2 X=14;Y=2\nwait 1\nboard", data: Cheats);
        Assert.Contains("  5\n...............  9 1\n", shown);
        Assert.Equal(0, Griddle.gate.errors);
    }

    [Fact]
    public void LaterPackCountsAnErrorForEachWrongCellAndGivesTheRightMark()
    {
        string shown = Game.Play(Pack1 + "drag 0 X=0;Y=0 X=1;Y=0\nwait 1\ndrag 1 X=2;Y=0 X=2;Y=0\nwait 1\nboard", data: Cheats);
        Assert.Contains("xx#.......  1* 1\n", shown); // painting a blank cell crosses it, crossing a picture cell paints it
        Assert.Equal(3, Griddle.gate.errors);
    }

    // ---------- stars from errors ----------

    [Theory]
    [InlineData("", 0, 3)]
    [InlineData("drag 0 X=0;Y=0 X=0;Y=0", 1, 2)]   // up to Mistakes/2 (3/2 = 1)
    [InlineData("drag 0 X=0;Y=0 X=1;Y=0", 2, 1)]
    public void StarsFollowTheErrorsOfTheFinishedLevel(string mistakes, int errors, int stars)
    {
        Game.Play(Pack1 + mistakes + "\nwait 1\nkey Keypad0\nwait 1", data: Cheats);
        Assert.True(Griddle.gate.finish);
        Assert.Equal(errors, Griddle.gate.errors);
        Assert.Equal(stars, LVL.gate.LevelStars[1, 0]);
    }

    // ---------- level progress ----------

    [Fact]
    public void GriddleProgressComesBackFromTheMapAndRestartDeletesIt()
    {
        Game.Play(Pack1 + "drag 0 X=2;Y=0 X=2;Y=0\ndrag 0 X=0;Y=0 X=0;Y=0\nwait 1\n" + Game.ToMap + "wait 3", data: Cheats);
        string shown = Game.More("click GUI_Map_Buttons.Play\nwait 5\nboard");
        Assert.Contains("x.#.......  1* 1\n", shown);
        Assert.Equal(1, Griddle.gate.errors);
        shown = Game.More("click Griddle_Button_Menu.ShowMenu True\nclick Griddle_Button_Menu.ShowRestartWindow True\nclick Griddle_Button_Menu.Restart\nwait 5\nboard");
        Assert.Contains("board 10x10\n..........  1 1\n", shown);
        Assert.Equal(0, Griddle.gate.errors);
    }

    [Fact]
    public void CellsProgressIsWrittenOnLeavingToTheMapAndRestartDeletesIt()
    {
        string save = Game.NewFolder();
        Game.Play(FirstLevel + "drag 0 0_5 0_6\nwait 2\ndrag 0 1_0 1_0\nwait 1\nclick PauseMenuController.EnableToMapWindow True\nclick PauseMenuController.ToMap\nwait 3", save, board: "cells");
        string shown = Game.Play("wait 12\nclick GUI_MainMenu.Play\nwait 3\nclick GUI_Map_Buttons.Play\nwait 3\nboard", save, board: "cells");
        Assert.Contains("xxxxx##xxx  2*\n#.........  2\n", shown); // the confirmed line comes back done
        shown = Game.More("click PauseMenuController.EnableRestartWindow True\nclick PauseMenuController.Restart\nwait 3\nboard");
        Assert.Contains("board 10x10\n..........  2\n..........  2\n", shown);
    }

    [Fact]
    public void ProgressTheOtherBoardLeftIsCaughtAndLogged()
    {
        string save = Game.NewFolder();
        Game.Play(FirstLevel + "drag 0 0_5 0_6\nwait 2\nclick PauseMenuController.EnableToMapWindow True\nclick PauseMenuController.ToMap\nwait 3", save, board: "cells");
        string shown = Game.Play("wait 12\nclick GUI_MainMenu.Play\nwait 3\nclick GUI_Map_Buttons.Play\nwait 3\nboard", save);
        Assert.Contains("Error on load level progress", shown);
        Assert.Contains("board 10x10\n..........  2\n", shown); // nothing of it was read
    }

    // ---------- mobile board: number desks and pinch ----------

    const string MobileLevel3 = "wait 12\nclick GUI_MainMenu.Play\nwait 3\nkey Keypad2\nwait 3\npointer up Pack_0\nclick GUI_Map_Buttons.LoadLevel 3\nwait 5\n";
    static string Mobile => Game.Data("amazonappstore_premium", cheats: true);

    [Theory]
    [InlineData("ZoomerLeft", 1)]   // row 0's clue slides along its row (y kept)
    [InlineData("ZoomerUp", 0)]     // column 0's clue slides along its column (x kept)
    public void NumberDeskSlidesItsCluesAlongTheirLinesAndBack(string button, int side)
    {
        Game.Play(MobileLevel3, data: Mobile);
        var clue = ((GriddleNumberAnimation)Program.Find("GriddleNumberAnimation")).numberText[side][0].First(t => t != null).transform;
        Vector3 rest = clue.position;
        float Across(Vector3 v) => side == 1 ? v.y : v.x;
        Game.More("pointer down " + button + "\nwait 1");
        Assert.Equal(Across(rest), Across(clue.position), 3);
        Assert.NotEqual(rest, clue.position);
        Game.More("pointer up " + button + "\nwait 1");
        Assert.Equal(rest, clue.position);
    }

    [Fact]
    public void PinchScalesTheBoardUpAndBackDownToItsStartingScale()
    {
        Game.Play(MobileLevel3, data: Mobile);
        Tutorial_Static.enableZoom = true; // as a new start has it: an earlier test's tutorial turns it off for the process
        Transform board = Griddle_Scaler.gate.GSD.board;
        float rest = board.localScale.x;
        Game.More("pinch 500");
        Assert.True(board.localScale.x > rest + 0.05f);
        Game.More("pinch -500");
        Assert.Equal(rest, board.localScale.x, 3);
    }

    // ---------- line checks on the cells board ----------

    [Fact]
    public void LineIsConfirmedOnlyWhenItsRunsMatchOnTheRightCells()
    {
        string shown = Game.Play(FirstLevel + "drag 0 0_5 0_6\nwait 1\ndrag 0 1_6 1_7\nwait 1\ndrag 0 3_4 3_5 3_6\nwait 2\nboard", board: "cells");
        Assert.Contains("xxxxx##xxx  2*\n......##..  2\n", shown);              // right cells: Check, Boosted, crossed; shifted: not done
        Assert.True(Line("Row_1").CanCheck && !Line("Row_1").IsReady);      // the shifted run passes Check but not Boosted
        Assert.Contains("....###...  2\n", shown);                           // a wrong extra cell
        Assert.False(Line("Row_3").CanCheck);
    }
}
