/*
 * Drives the game through scripted sessions and checks what it shows and stores for start-up,
 * profiles, options, credits, the map, dialogues, trophies, cheats and sound, then the rules and
 * error paths around them. Game.Play starts a fresh session from a script of commands such as
 * show, click, type, key, wait, pointer, drag and focus, with an optional save folder and data
 * folder, and returns the printed screen and command results. Game.More goes on in that same
 * session. When two Play calls share one save folder, the test checks what the first session wrote
 * and the second read back. Static values such as Options.MusicVolume and Status.showCheats are
 * set by the tests themselves.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The jobs around the levels (start-up, profiles, options, menu, map, dialogues, trophies, cheats, sound), then their rules.</summary>
public class MenuJobTests
{
    const string Named = Menu + "click GUI_Profiler.Create\n";          // the default name taken
    /// <summary>
    /// Opens the profiles window, then its create window, and waits a second so the name field is
    /// up before the next type command.
    /// </summary>
    const string AddProfile = "click GUI_Profiler.EditProfile True\nclick GUI_Profiler.CreateShow True\nwait 1\n"; // the profiles window's Add

    [Fact]
    public void StartUpBringsTheMenuWithMusicAndAsksForAName()
    {
        // A fresh session with the default save folder; the show dumps the whole scene.
        string shown = Game.Play(Menu + "show");
        Assert.Contains("scene: MainMenu", shown);
        Assert.Contains("NameField [input \"Player\"]", shown);
        Assert.Contains("Audio_MainMusick playing menu_theme_01 at 0.50", shown);
        // Start-up alone writes Save.save into the save folder, before any profile is made.
        Assert.True(File.Exists(Path.Combine(Game.SaveFolder, "Save.save")));
        string data = Game.Data();
        Directory.CreateDirectory(Path.Combine(data, "../logo")); // a logo folder with no splash file: the game's own splashes
        Assert.Contains("scene: MainMenu", Game.Play(Menu + "show", data: data));
    }

    [Fact]
    public void ProfilesCreatedAndDeletedAreReadBackOnTheNextStart()
    {
        string save = Game.NewFolder();
        // Anna is created first, Bob is added through the profiles window and greeted, and the
        // Delete then removes Bob, the profile in use at that point.
        string shown = Game.Play(Menu + "type GUI_Profiler.EditNameField Anna\nclick GUI_Profiler.Create\n" + AddProfile
            + "type GUI_Profiler.EditNameField Bob\nclick GUI_Profiler.Create\nshow WelcomeText\nclick GUI_Profiler.DeleteShow True\nclick GUI_Profiler.Delete", save);
        Assert.Contains("Hello, Bob!", shown);
        // A new Play on the same save folder starts from the file, so whatever this shows was read
        // back from disk and not left over in memory.
        shown = Game.Play(Menu + "click GUI_Profiler.EditProfile True\nshow", save);
        Assert.Contains("WelcomeText \"Hello, Anna!\"", shown);
        Assert.Contains("Name \"Anna\"", shown);
        Assert.DoesNotContain("Bob", shown);
    }

    [Fact]
    public void MusicVolumeIsSavedAndCreditsGoBackToTheMenuOnAKey()
    {
        string save = Game.NewFolder();
        // Closing options with EnableOptions False is the OK path, so the 0.2 volume is stored in
        // the profile.
        string shown = Game.Play(Named + "click GUI_Option.EnableOptions True\ntype GUI_Option.MusicVolume 0.2\nclick GUI_Option.EnableOptions False\nshow", save);
        Assert.DoesNotContain("window: HelpWindow", shown); // the options' OK, not their Help
        Assert.Contains("PlayButton", shown);
        Options.MusicVolume = 0.5f; // the next start must read it back from the profile
        shown = Game.Play(Menu + "show Audio_MainMusick\nclick GUI_Option.EnableOptions True\nclick GUI_Option.EnableCredits True\nshow", save);
        Assert.Contains("playing menu_theme_01 at 0.20", shown);
        Assert.Contains("window: CreditsWindow", shown); // the options' Credits, not the menu's behind them
        Assert.DoesNotContain("window: OptionsWindow", shown);
        // More keeps the credits session alive, so the Space key reaches the credits window that
        // is already open.
        shown = Game.More("key Space\nshow");
        Assert.DoesNotContain("window: CreditsWindow", shown);
        Assert.Contains("PlayButton", shown);
    }

    [Fact]
    public void MainMenuPlayOpensTheMapAndExitAsksThenQuits()
    {
        // Map is a script prefix that ends on the map scene, so Exit here is the map's own button.
        Assert.Contains("scene: Map", Game.Play(Map + "show"));
        string shown = Game.More("click GUI_Map_Buttons.Exit\nclick GUI_MainMenu.EnableSureExit True\nshow");
        Assert.Contains("window: ExitWindow", shown);
        // Confirming the exit window sets Engine.HasQuit instead of ending the test process.
        Game.More("click GUI_MainMenu.ConfirmExit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void MapPackOpensItsLevelWindowAndALockedLevelSaysSo()
    {
        // Releasing the pointer over Pack_0 opens that pack's level window. Level 1 is still
        // closed on a fresh save, so LoadLevel 1 brings up the lock window instead of a level.
        string shown = Game.Play(Map + "show World_1\npointer up Pack_0\nshow Level_0\nshow Level_1\nclick GUI_Map_Buttons.LoadLevel 1\nshow");
        // 0/96 is the world's star total before any level is won, with 96 = 8 packs × 4 levels × 3
        // stars.
        Assert.Contains("Stars \"0/96\"", shown);
        Assert.Contains("Level_0: RectTransform, Image, GUI_Map_Level, Button [map_level_slot] at (0, 0)\n  Status [map_level_open]", shown);
        Assert.Contains("Status [map_level_close]", shown);
        Assert.Contains("window: LockLevelWindow", shown);
    }

    [Fact]
    public void FirstPlayShowsTheDialogueWithTheNameThenTheLevel()
    {
        // Play on a fresh profile goes to the Comics scene first, where the dialogue fills in the
        // profile name.
        string shown = Game.Play(Map + "click GUI_Map_Buttons.Play\nwait 3\nshow");
        Assert.Contains("scene: Comics", shown);
        Assert.Contains("Hello Player! Welcome", shown);
        // Forty seconds let the dialogue run to its end and hand over to the Gameplay scene.
        Assert.Contains("scene: Gameplay", Game.More("wait 40\nshow"));
        Assert.True(LVL.gate.Dialogues[0]);
    }

    [Fact]
    public void EarnedTrophyShowsItsWindowPaysAndIsLitInTheRoom()
    {
        Game.Play(Map + "key Keypad1", data: Game.Data(cheats: true)); // 50000 coins earned: the money trophy
        int money = LVL.gate.Money;
        // The trophy window waits for the next return to the map, so the test leaves through the
        // main menu and comes back.
        Assert.Contains("Name \"Rich Cook\"", Game.More("click GUI_Map_Buttons.Exit\nclick GUI_MainMenu.Play\nwait 2\nshow TrophyWindow"));
        // The trophy pays 500 coins on top of the cheat's money.
        Assert.Equal(money + 500, LVL.gate.Money);
        string shown = Game.More("click Trophies_GUI.NextTrophie\nclick GUI_Map_Buttons.OpenTrophies\nwait 1\nshow");
        Assert.DoesNotContain("window: TrophyWindow", shown);
        // The third NextPage is refused, which shows the room's last page has been reached;
        // Trophy_18 sits on that page and is lit as done.
        shown = Game.More("click TrophiesRoom.NextPage\nclick TrophiesRoom.NextPage\nclick TrophiesRoom.NextPage\nshow Trophy_18");
        Assert.Contains("click TrophiesRoom.NextPage: NextButton is not interactable", shown); // the last page
        Assert.Contains("Done [trophy_done_Money]", shown);
    }

    [Fact]
    public void CheatKeysShowTheirHelpAndAddMoney()
    {
        // showCheats is static and would carry into other tests, so it is cleared before the
        // session and again right after the keys.
        Status.showCheats = false;
        Game.Play(Map, data: Game.Data(cheats: true));
        int money = LVL.gate.Money;
        string shown = Game.More("key F1\nkey Keypad1\nshow");
        Status.showCheats = false;
        // F1 prints the cheat help in red through the GUI output.
        Assert.Contains("gui: <color=#ff0000>F1", shown);
        Assert.Equal(money + 50000, LVL.gate.Money);
    }

    [Fact]
    public void ClickSoundsFocusMuteAndLevelMusic()
    {
        // Pressing a button plays the click sound at the default 0.50 volume.
        Assert.Contains("playing sound_click_btn at 0.50", Game.Play(Named + "pointer down PlayButton\nshow"));
        // Losing focus mutes the menu music to 0.00 without stopping it.
        Assert.Contains("playing menu_theme_01 at 0.00", Game.More("focus off\nshow Audio_MainMusick"));
        string shown = Game.More("focus on\nclick GUI_MainMenu.Play\nwait 2\nclick GUI_Map_Buttons.Play\nwait 3\nshow");
        // Once a level starts, the griddle music plays and no menu theme is left playing.
        Assert.Contains("Audio_GriddleMusick playing level_theme_", shown);
        Assert.DoesNotContain("menu_theme", shown);
    }

    [Fact]
    public void UnboughtLevelOnFreemiumShowsTheShopAndNoCommandBuysIt()
    {
        string packs = string.Concat(System.Linq.Enumerable.Repeat("key Keypad2\nwait 2\n", 8)); // world 1 done: world 2 opens by its stars, unbought
        // The freemium data makes world 2 need buying as well as stars, so loading its first level
        // brings up the shop. The test then calls the video reward handler directly, and the game
        // reports that no visible button is wired to it.
        string shown = Game.Play("wait 12\nclick GUI_MainMenu.Play\nwait 2\n" + packs + "wait 20\npointer up Pack_8\nclick GUI_Map_Buttons.UnlockWorldStar\nwait 2\n"
            + "pointer up Pack_8\nclick GUI_Map_Buttons.LoadLevel 0\nwait 1\nshow ShopWindow\nclick GUI_Map_FreeWorld.OnVideoSuccess\nclick NoVideoWindow/GameObject.SetActive True\nshow",
            data: Game.Data("googleplay_freemium", cheats: true));
        Assert.Contains("This level is locked. Buy it in the shop?", shown);
        Assert.Contains("click GUI_Map_FreeWorld.OnVideoSuccess: no button on screen is wired to it", shown);
        Assert.Contains("window: NoVideoWindow", shown); // no ad service here: no video
        // Neither the refused handler call nor the no-video window buys pack 8's first level.
        Assert.False(LVL.gate.LevelBuyed[8, 0]);
    }

    // ---------- rules and error paths ----------

    [Fact]
    public void NameWindowRefusesEmptyAndTakenNamesAndStripsBannedSymbols()
    {
        // Typing nothing leaves the name field empty, so OK stays disabled and the click is
        // refused.
        string shown = Game.Play(Menu + "type GUI_Profiler.EditNameField\nclick GUI_Profiler.Create\nshow EditNameWindow");
        Assert.Contains("click GUI_Profiler.Create: OkButton is not interactable", shown);
        Assert.Contains("OkButton [btn_ok_disable]", shown);
        // The slash and colon are dropped from the typed name, leaving Anna as the selected
        // profile.
        Game.More("type GUI_Profiler.EditNameField An/n:a\nclick GUI_Profiler.Create\n" + AddProfile);
        Assert.Equal("Anna", ProfilerData.selectProfile);
        // A second Anna matches an existing name, so OK turns off again and the profile count
        // stays at 1.
        shown = Game.More("type GUI_Profiler.EditNameField Anna\nclick GUI_Profiler.Create\nshow EditNameWindow");
        Assert.Contains("OkButton [btn_ok_disable]", shown);
        Assert.Equal(1, ProfilerSystems.GetProfileCount());
    }

    [Fact]
    public void DeletingTheLastProfileAsksForANameAgain()
    {
        // The half-second wait lets the name window open after the only profile is deleted.
        string shown = Game.Play(Named + "click GUI_Profiler.EditProfile True\nclick GUI_Profiler.DeleteShow True\nclick GUI_Profiler.Delete\nwait 0.5\nshow");
        Assert.Contains("window: EditNameWindow", shown);
        Assert.False(ProfilerSystems.HasProfiles());
    }

    [Fact]
    public void DamagedHeaderSaveFallsBackToANewOne()
    {
        string save = Game.NewFolder();
        Game.Play(Named, save);
        // A control character and stray text overwrite the file's start, so the header cannot be
        // read. The next start then behaves as a first start with no profiles.
        File.WriteAllText(Path.Combine(Game.SaveFolder, "Save.save"), "\u0001garbage<<");
        string shown = Game.Play(Menu + "show", save);
        Assert.Contains("window: EditNameWindow", shown);
        Assert.False(ProfilerSystems.HasProfiles());
    }

    [Fact]
    public void LockedWorldsBuyButtonRefusesTheClickWithoutTheCoins()
    {
        // A fresh save has 0 coins, so the world 2 price cannot be paid and its buy button is
        // drawn disabled.
        string shown = Game.Play(Map + "pointer up Pack_8\nshow LockWorldWindow\nclick GUI_Map_Buttons.UnlockWorld", data: Game.Data(cheats: true));
        Assert.Contains("BuyButton [btn_buy_disable]", shown);
        Assert.Contains("click GUI_Map_Buttons.UnlockWorld: BuyButton is not interactable", shown);
        Assert.Equal(0, LVL.gate.Money);
        Assert.False(LVL.gate.LevelOpen[8, 0]);
        shown = Game.More("click GUI_Map_Buttons.HideLock\nkey Keypad1\npointer up Pack_16\nshow LockWorldWindow\nclick GUI_Map_Buttons.HideLock"); // world 3's Cancel
        Assert.Contains("BuyButton [btn_buy]", shown);
        Assert.Equal(50000, LVL.gate.Money);
        Assert.False(LVL.gate.LevelOpen[16, 0]);
    }

    [Fact]
    public void WorldOpensByStars()
    {
        string stars = string.Concat(System.Linq.Enumerable.Repeat("key Keypad2\nwait 2\n", 5)); // the cheat finishes packs 0-4: the 60 stars world 2 asks
        // Going out to the main menu and back makes the map read the new star count, and
        // UnlockWorldStar then opens world 2 without coins.
        string shown = Game.Play(Map + stars + "wait 30\nclick GUI_Map_Buttons.Exit\nclick GUI_MainMenu.Play\nwait 2\npointer up Pack_8\nshow\n"
            + "click GUI_Map_Buttons.UnlockWorldStar\nwait 1", data: Game.Data(cheats: true));
        Assert.Contains("window: OpenWorldWindow", shown);
        Assert.True(LVL.gate.LevelOpen[8, 0]);
    }
}
