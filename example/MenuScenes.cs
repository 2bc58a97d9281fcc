/*
 * The scenes around the levels, as the engine would load them from their scene files:
 * Splash, Loader, MainMenu, Map, Comics and Trophies.
 *
 * Texts on labels come from src/Resources/Localization/en/strings.xml through each scene's
 * LocalizationController; art and sounds are blank placeholders named after what they stand for.
 * Objects that can be pointed at from the commands have fixed names: buttons end in "Button",
 * windows in "Window", map packs are Pack_0..Pack_39 (LVL.PackSelect numbers), the level window's
 * levels Level_0..Level_3, trophies Trophy_0..Trophy_18, and ScreenTop/ScreenMiddle/ScreenBottom/
 * ScreenLeft/ScreenRight are points of the screen that `drag` and `mouse` move the pointer to.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// Builds each menu scene in code and registers the builders by scene name. Every builder
    /// follows the same order: camera and canvas first, then the scene's objects and components,
    /// then Fill, and, for scenes with localized labels, Localize last. Components receive their
    /// settings through Add as name and value pairs, so each referenced object has to be created
    /// before the component that points to it.
    /// </summary>
    public static class MenuScenes
    {
        /// <summary>
        /// Register keys the Splash builder by this name; every other scene is keyed by a Scenes
        /// constant.
        /// </summary>
        public const string First = "Splash";

        // ---------- scene data (DESIGN.md) ----------
        public const int PackCount = 40, LevelsInPack = 4, PacksInWorld = 8, Worlds = 5, HintKinds = 3;
        /// <summary>
        /// Each value is a multiple of PacksInWorld * LevelsInPack = 8 * 4 = 32, so there is one
        /// per world, ending at 32, 64, 96, 128 and 160. 160 is also PackCount * LevelsInPack, the
        /// total level count. Loader hands LoadStats a clone as packsOfMiniGame.
        /// </summary>
        public static readonly int[] MiniGameLevels = { 32, 64, 96, 128, 160 };
        /// <summary>Stars needed to open each world (the first is open from the start).</summary>
        public static readonly int[] WorldCosts = { 0, 60, 150, 240, 330 };
        /// <summary>Coins that open each world on the premium platforms (GUI_Map_OpenWorld).</summary>
        public static readonly int[] WorldPricesPremium = { 0, 5000, 10000, 15000, 20000 };
        /// <summary>
        /// Each price is half the premium price for the same world, and the first world is again
        /// free. GUI_Map_OpenWorld receives clones of both price tables.
        /// </summary>
        public static readonly int[] WorldPricesFreemium = { 0, 2500, 5000, 7500, 10000 };

        /// <summary>
        /// Six builders are registered. A scene name that has no entry here has no builder in this
        /// class.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(First, Splash);
            Engine.RegisterScene(Scenes.loader, Loader);
            Engine.RegisterScene(Scenes.mainMenu, MainMenu);
            Engine.RegisterScene(Scenes.map, Map);
            Engine.RegisterScene(Scenes.dialogue, Comics);
            Engine.RegisterScene(Scenes.trophies, Trophies);
        }

        // ---------- Splash ----------

        static void Splash()
        {
            // The splash camera gets no Zoomer or Cameroid (zoomer is false).
            MainCamera(false);
            // Passing false leaves the Canvaser component off this canvas.
            var canvas = Canvas(false);
            string[] art = { "splash_publisher", "splash_studio", "splash_engine" };
            var images = new Image[3];
            var rects = new RectTransform[3];
            // Each splash image is created fully transparent (alpha 0), so nothing shows until
            // Splasher changes its color. Each RectTransform is stored at the same index as its
            // image, so images[i] and rects[i] always describe the same object.
            for (int i = 0; i < 3; i++)
            {
                images[i] = Img("Splash" + (i + 1), canvas, art[i]);
                images[i].color = new Color(1, 1, 1, 0);
                rects[i] = RT(images[i].gameObject);
            }
            // The third image is only used when a logo folder beside the game brings a third file.
            Add<Splasher>(Obj("Splasher"), "splash", images, "splashRect", rects, "defaultSplashes", 2);
            // Fill runs only after Splasher and all three images exist.
            Fill();
        }

        // ---------- Loader ----------

        static void Loader()
        {
            // Every Label and Button call in this builder adds a LocalizationModule to this list.
            // Localize receives the list only at the end, after Fill.
            var labels = new List<LocalizationModule>();
            // Loader runs first: platform, cursor, translations and the save header.
            Add<Loader>(Obj("Loader"));
            // Loader, MainMenu, Map, Comics and Trophies all build their camera with Zoomer and
            // Cameroid; only Splash leaves them off.
            MainCamera(true);
            var canvas = Canvas(true);
            Img("Background", canvas, "loader_background");
            Logo(canvas);
            Copyright(canvas);
            // This loading screen is shown from the start (shown is true) and destroys nothing.
            // With no levelName given, Bar makes it lead to Scenes.mainMenu.
            var loaderBar = Bar(canvas, "LoaderBar", new GameObject[0], true);

            // One object carries both LoadStats and LoadTrophies.
            var stats = Obj("Stats");
            // Both static arrays are cloned, so a change made through a component's array never
            // reaches WorldCosts or MiniGameLevels, which the Map scene and TrophyData keep using.
            Add<LoadStats>(stats,
                "loaderBar", loaderBar,
                "worldCosts", (int[])WorldCosts.Clone(),
                "packCount", PackCount,
                "levelsInPack", LevelsInPack,
                "packsInWorld", PacksInWorld,
                "backsInWorld", 1,
                "lifesRecovery", new[] { 20, 20, 20, 20, 20 },
                "lifesMax", 5,
                "mistakesMax", 3,
                "startMistakes", 3,
                "hintsCount", HintKinds,
                "packsOfMiniGame", (int[])MiniGameLevels.Clone(),
                "packsOfDialogues", new[]
                {
                    // Before the first level; the second comes after the fifth mini game (MiniGame_Controller.ToMap),
                    // so it stands past the last level, where no level the player chooses matches it.
                    new DialogueTime { pack = 0, level = 0 },
                    new DialogueTime { pack = PackCount, level = 0 },
                });
            // TrophyData builds a fresh array on every call, so no two scenes share one.
            Add<LoadTrophies>(stats, "trophies", TrophyData());

            // The persistent ones (DontDestroyOnLoad in their Awake).
            var audio = Obj("AudioManager");
            // Four sources, each on its own child named SoundSource0 to SoundSource3 under
            // AudioManager.
            var sources = new AudioSource[4];
            // Each child object is created and gets its AudioSource in the same step, and the
            // array is filled in index order.
            for (int i = 0; i < sources.Length; i++) sources[i] = Add<AudioSource>(Obj("SoundSource" + i, audio));
            var sounds = new List<AudioSound>();
            // The sound list has one entry per AudioKey value, in enum order, and each clip is
            // named after its key. A new AudioKey value therefore gets an entry here without any
            // other change.
            foreach (AudioKey key in Enum.GetValues(typeof(AudioKey)))
                sounds.Add(new AudioSound { key = key, clip = AudioClip.Create(key.ToString(), 0.5f) });
            // The clips and the sources are handed over as arrays.
            Add<AudioManager>(audio, "soundsUse", sounds.ToArray(), "sourcesUse", sources);

            // The menu music is built on its own object, separate from the sound effects.
            var music = Obj("Audio_MainMusick");
            var theme = Add<AudioSource>(music);
            // The three menu themes are handed over as the Clips array, and the object's own
            // AudioSource is handed over as MainTeme.
            Add<Audio_MainMusick>(music, "MainTeme", theme, "Clips", new[]
            {
                AudioClip.Create("menu_theme_01", 95f), AudioClip.Create("menu_theme_02", 110f), AudioClip.Create("menu_theme_03", 80f),
            });
            // Undestroy goes on its own object in this scene.
            Add<Undestroy>(Obj("Undestroy"));

            // Windows only: renames the game window through user32; elsewhere it stays off.
            var title = Add<WindowTitle>(Obj("WindowTitle"));
            // OperatingSystem.IsWindows is a .NET check of the operating system the game is
            // running on.
            title.enabled = OperatingSystem.IsWindows();
            // The window title text is one of this scene's localized labels, looked up by the
            // windowname_txt_premium key.
            labels.Add(Module("windowname_txt_premium", Txt("Title", canvas)));

            // Fill runs after every object above exists. The label list goes to Localize only
            // afterwards.
            Fill();
            // This is the scene's only localized label list. Every Label and Button call above has
            // already added its entry.
            Localize(labels);
        }

        /// <summary>
        /// Builds one TrophieData per TrophieId value, in enum order. Each name key is the id's
        /// number after a fixed stem: for example, the id with value 5 gets
        /// achievements_txt_name_5. The indexer need[id] throws KeyNotFoundException for any
        /// TrophieId that has no dictionary entry, so every enum value needs a line in the table.
        /// The table has 19 entries, the same count the Trophies scene lays out. Stars3's amount is
        /// 40 * 4 * LVL.StarsCount: if StarsCount were 3, that would be 480.
        /// </summary>
        static TrophieData[] TrophyData()
        {
            // amountToGet and reward by the meaning TrophiesController gives each id.
            var need = new Dictionary<TrophieId, (int amount, int reward)>
            {
                { TrophieId.World1, (1, 500) }, { TrophieId.World2, (1, 750) }, { TrophieId.World3, (1, 1000) },
                { TrophieId.World4, (1, 1250) }, { TrophieId.World5, (1, 1500) },
                { TrophieId.Stars1, (30, 300) },        // stars of three-star levels
                { TrophieId.Speed, (1, 200) },          // a level under a minute
                { TrophieId.Student, (1, 100) },        // the tutorial done
                { TrophieId.Collector, (10, 1000) },    // one plus the trophies done
                { TrophieId.Hints1, (10, 100) },        // hints got
                { TrophieId.Hints2, (100, 500) },
                { TrophieId.Stars2, (150, 600) },
                { TrophieId.Receipts, (5, 1500) },      // all five recipes
                { TrophieId.CleanWorld, (1, 1000) },    // a world without hints
                { TrophieId.NoHints, (10, 400) },       // levels in a row without hints
                { TrophieId.MiniGame1, (1, 200) },
                { TrophieId.MiniGame2, (3, 500) },
                { TrophieId.Stars3, (PackCount * LevelsInPack * LVL.StarsCount, 2000) }, // every star
                { TrophieId.Money, (10000, 500) },      // coins earned
            };
            // The list grows in enum order, and the returned array keeps that order.
            var list = new List<TrophieData>();
            // Enum.GetValues returns the values sorted by their underlying numbers. It does not
            // matter which order the dictionary was written in.
            foreach (TrophieId id in Enum.GetValues(typeof(TrophieId)))
                list.Add(new TrophieData
                {
                    key = "achievements_txt_name_" + (int)id, id = id,
                    amountToGet = need[id].amount, reward = need[id].reward, sprite = Blank("trophy_" + id),
                });
            // Each call gives the caller an array of its own.
            return list.ToArray();
        }

        // ---------- MainMenu ----------

        static void MainMenu()
        {
            // Profiles and OptionsHelpCredits add their labels to this same list. That way one
            // LocalizationController covers the whole menu scene.
            var labels = new List<LocalizationModule>();
            MainCamera(true);
            var canvas = Canvas(true);
            Img("Background", canvas, "menu_background");

            // The main menu's buttons, logo and decorations sit under Menu. The loading screen
            // below destroys this object, and GUI_Option switches it off while the options, help
            // or credits windows are open.
            var menu = Obj("Menu", canvas);
            var logo = Logo(menu);
            Copyright(menu);
            // Button already attaches a GUI_ButtonState to this object. The localizator attaches
            // on top of it and is handed that GUI_ButtonState as GUIB.
            var play = Button("PlayButton", menu, labels, "menu_btn_play", Do<GUI_MainMenu>("Play"));
            // Each state gets four sprites, in the de, en, fr, ru order that LangSprites builds.
            Add<GUI_ButtonState_Localizator>(play.gameObject, "GUIB", play,
                "normal", LangSprites("btn_play_normal"), "hover", LangSprites("btn_play_hover"),
                "pressed", LangSprites("btn_play_pressed"), "disable", LangSprites("btn_play_disable"));
            // The trophies, exit and profile buttons are kept in variables because GUI_MainMenu
            // receives their objects below.
            var trophiesButton = Button("TrophiesButton", menu, labels, "menu_btn_trophies", Do<GUI_MainMenu>("Trophies"));
            Button("OptionsButton", menu, labels, "menu_btn_options", Do<GUI_Option>("EnableOptions", true));
            // Help and Credits first switch off the menu and then open their own window; the calls
            // are listed in that order.
            Button("HelpButton", menu, labels, "menu_btn_help", Do<GUI_Option>("EnableMenu", false), Do<GUI_Option>("EnableHelp", true));
            Button("CreditsButton", menu, labels, "menu_btn_credits", Do<GUI_Option>("EnableMenu", false), Do<GUI_Option>("EnableCredits", true));
            var exitButton = Button("ExitButton", menu, labels, "menu_btn_exit", Do<GUI_MainMenu>("EnableSureExit", true));
            var profileButton = Button("ProfileButton", menu, labels, "menu_btn_profile", Do<GUI_Profiler>("EditProfile", true));
            // Neither text is a localized label. GUI_Profiler is handed both texts later, as
            // WellcomeText and ClickMeText.
            var welcome = Txt("WelcomeText", menu);
            var clickMe = Txt("NotYouText", menu);
            // The hover colors match the selectColor and normalColor later given to GUI_Profiler.
            Add<GUI_ButtonText>(clickMe.gameObject, "text", clickMe, "enter", new Color(1f, 0.8f, 0.2f, 1), "exit", Color.white);

            // Decorations that wobble under the pointer.
            var jelly = Obj("Jelly", menu);
            // The jelly uses a SpriteRenderer with a BoxCollider2D instead of a UI Image, so it
            // can only react to the pointer through that collider.
            Add<SpriteRenderer>(jelly).sprite = Blank("menu_jelly");
            Add<BoxCollider2D>(jelly);
            // The Animator is created inside the Add call and handed straight to JellyClick.
            Add<JellyClick>(jelly, "animator", Add<Animator>(jelly));
            var orange = Img("JellyOrange", menu, "menu_jelly_orange").gameObject;
            // The orange jelly is a UI Image on the menu, with an Animator of its own.
            Add<JellyOrangeClick>(orange, "animator", Add<Animator>(orange));

            // This loading screen starts hidden and leads to the main-menu scene, because no
            // levelName is given. Its destroys list holds Menu.
            var loaderBar = Bar(canvas, "LoaderBar", new[] { menu }, false);

            // Exit asks first.
            var exitWindow = Window("ExitWindow", canvas);
            // The exit window's text, Yes and No all go into the shared label list.
            Label("ExitText", exitWindow, labels, "exit_dlg_sure");
            Button("YesButton", exitWindow, labels, "common_btn_yes", Do<GUI_MainMenu>("ConfirmExit"));
            Button("NoButton", exitWindow, labels, "common_btn_no", Do<GUI_MainMenu>("EnableSureExit", false));
            // GUI_MainMenu is added only once the exit window and every button it needs exist. The
            // exit button is passed three ways: as its object, as its RectTransform, and with a
            // target position of (0, -180).
            Add<GUI_MainMenu>(Obj("GUI_MainMenu"),
                "exitWindow", exitWindow, "exitDisable", exitButton.gameObject, "exitDisableRect", RT(exitButton.gameObject),
                "trophiesDisable", trophiesButton.gameObject, "profilerDisable", profileButton.gameObject,
                "exitDisablePos", new Vector2(0, -180), "loader", loaderBar);

            // Profiles needs the welcome and click-me texts created above, so this call has to
            // come after them.
            Profiles(canvas, labels, welcome, clickMe);
            // The help window's loading bar here is the same LoaderBar that GUI_MainMenu holds.
            OptionsHelpCredits(canvas, menu, labels, loaderBar);
            // Adds the five named screen points to this scene.
            ScreenPoints();
            // Fill runs after every builder helper above has run.
            Fill();
            Localize(labels);
        }

        /// <summary>
        /// Builds three windows for managing profiles: the list of slots, entering a name, and
        /// confirming a deletion. GUI_Profiler is added last, holding references to all three
        /// windows and their controls.
        /// </summary>
        static void Profiles(GameObject canvas, List<LocalizationModule> labels, Text welcome, Text clickMe)
        {
            // The profile list window starts inactive, as every Window does.
            var profiles = Window("ProfilesWindow", canvas);
            Label("Header", profiles, labels, "profiles_txt_header");
            var names = new Button[6];
            var nameTexts = new Text[6];
            // Makes six slots. Each slot gets a Button, and its click calls SelectProfile with the
            // slot's index. That index is evaluated when Do is called, so each slot keeps its own
            // value from 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                var b = Img("Profile" + i, profiles, "profile_slot").gameObject;
                names[i] = Add<Button>(b);
                On(names[i], Do<GUI_Profiler>("SelectProfile", i));
                // The name text is a child of the slot and is not localized. GUI_Profiler receives
                // all six texts as ProfileNameText.
                nameTexts[i] = Txt("Name", b);
            }
            // Add and the Ok button of the name window are kept in variables because GUI_Profiler
            // is handed them below.
            var add = Button("AddButton", profiles, labels, "common_btn_create", Do<GUI_Profiler>("CreateShow", true));
            Button("DeleteButton", profiles, labels, "common_btn_delete", Do<GUI_Profiler>("DeleteShow", true));
            Button("OkButton", profiles, labels, "common_btn_ok", Do<GUI_Profiler>("EditProfile", false));

            var editName = Window("EditNameWindow", canvas);
            Label("Header", editName, labels, "profiles_txt_enter_name");
            // The input field's change call is SetEditNameOkButtonState.
            var field = Add<InputField>(Obj("NameField", editName));
            On(field, Do<GUI_Profiler>("SetEditNameOkButtonState"));
            // Create is called when the name window's Ok button is clicked.
            var okName = Button("OkButton", editName, labels, "common_btn_ok", Do<GUI_Profiler>("Create"));
            var cancelName = Button("CancelButton", editName, labels, "common_btn_cancel", Do<GUI_Profiler>("CreateShow", false));
            // Both notices start inactive, and each contains one localized line of text.
            var exists = Obj("NameExists", editName, false);
            Label("Text", exists, labels, "profiles_dlg_name_exists");
            var empty = Obj("NameEmpty", editName, false);
            Label("Text", empty, labels, "profiles_dlg_name_empty");

            var sure = Window("DeleteProfileWindow", canvas);
            // The delete-confirmation text is not added to labels, so Localize never changes it.
            var sureText = Txt("Text", sure);
            Button("YesButton", sure, labels, "common_btn_yes", Do<GUI_Profiler>("Delete"));
            Button("NoButton", sure, labels, "common_btn_no", Do<GUI_Profiler>("DeleteShow", false));

            // All three windows and their controls must exist before this component is added.
            Add<GUI_Profiler>(Obj("GUI_Profiler"),
                "EditProfileWindow", profiles, "WellcomeText", welcome, "ClickMeText", clickMe, "SureDeleteText", sureText,
                "ProfileName", names, "ProfileNameText", nameTexts,
                "EditName", editName, "NameExsist", exists, "NameNull", empty, "EditNameField", field, "SureDelete", sure,
                "selectColor", new Color(1f, 0.8f, 0.2f, 1), "normalColor", Color.white,
                "btn_OkText", Find<Text>(okName.gameObject),
                "buttonOk", okName, "buttonAdd", add, "buttonCreateNameCancel", cancelName,
                // Names are save file names: no path or reserved file name characters.
                "banedSymbols", new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '.', '\t' });
        }

        /// <summary>
        /// Builds the Options, Help and Credits windows on the main menu, together with the
        /// components that switch between them and the menu. GUI_Option is added only after all
        /// three windows exist, and Authors is added after GUI_Option because it is handed that
        /// component.
        /// </summary>
        static void OptionsHelpCredits(GameObject canvas, GameObject menu,
            List<LocalizationModule> labels, LoaderBar loaderBar)
        {
            // Options.
            var options = Window("OptionsWindow", canvas);
            // The header, and every later Label in this method, goes into the caller's shared
            // label list.
            Label("Header", options, labels, "options_txt_header");
            var musick = Obj("Music", options);
            Label("Label", musick, labels, "options_txt_music");
            // Each slider and toggle sits on its own child object next to its label. OptionCalls
            // connects all four to GUI_Option below.
            var musicSlider = Add<Slider>(Obj("MusicSlider", musick));
            var sound = Obj("Sound", options);
            Label("Label", sound, labels, "options_txt_sound");
            var soundSlider = Add<Slider>(Obj("SoundSlider", sound));
            var full = Obj("FullScreen", options);
            Label("Label", full, labels, "options_txt_fullscreen");
            var fullToggle = Add<Toggle>(Obj("FullScreenToggle", full));
            // The full-screen image carries FullScreenner, and GUI_Option also receives this image
            // as FullScrennImage.
            var fullImage = Img("FullScreenImage", full, "options_fullscreen_on").gameObject;
            Add<FullScreenner>(fullImage);
            var cursor = Obj("GameCursor", options);
            Label("Label", cursor, labels, "options_txt_cursor");
            var cursorToggle = Add<Toggle>(Obj("GameCursorToggle", cursor));
            // Opening Help from Options switches off the options window and the menu before
            // showing Help. Credits below uses the same three-step order.
            var helpButton = Button("HelpButton", options, labels, "menu_btn_help",
                Do<GUI_Option>("EnableOptions", false), Do<GUI_Option>("EnableMenu", false), Do<GUI_Option>("EnableHelp", true));
            var creditsButton = Button("CreditsButton", options, labels, "menu_btn_credits",
                Do<GUI_Option>("EnableOptions", false), Do<GUI_Option>("EnableMenu", false), Do<GUI_Option>("EnableCredits", true));
            Button("OkButton", options, labels, "common_btn_ok", Do<GUI_Option>("EnableOptions", false));
            OptionCalls(musicSlider, soundSlider, fullToggle, cursorToggle);
            // The music, sound, help and credits RectTransforms are passed together with target
            // positions of (0,-40), (0,-60) and (0,80). No position is given for credits.
            Add<GUI_Options_Platform>(options, "fullScreen", full, "gameCursor", cursor,
                "musick", RT(musick), "sound", RT(sound), "help", RT(helpButton.gameObject), "credits", RT(creditsButton.gameObject),
                "musickPosition", new Vector3(0, -40, 0), "soundPosition", new Vector3(0, -60, 0), "helpPosition", new Vector3(0, 80, 0));
            var wolf = Img("Wolf", options, "options_wolf").gameObject;
            // The eyes start disabled. GUI_Options_Wolf is handed the eyes Image and the wolf
            // object.
            var eyes = Img("Eyes", wolf, "options_wolf_eyes");
            eyes.enabled = false;
            Add<GUI_Options_Wolf>(wolf, "eyes", eyes);

            // Help: the solving pages and the rules (gameplay) pages.
            var help = Window("HelpWindow", canvas);
            // The header texts are TextMeshPro, not the UI Text type used by Label, so they are
            // not localized labels.
            var helpInner = Obj("HelpPanel", help);
            var solving = Add<TextMeshProUGUI>(Obj("HeaderSolving", helpInner));
            var gameplay = Add<TextMeshProUGUI>(Obj("HeaderGameplay", helpInner));
            // Each page-set button first hides the other set and then shows its own. Solving hides
            // the rules pages, Gameplay hides the help pages, and the IsHelpPage call between
            // records which of the two is showing.
            Button("SolvingButton", helpInner, labels, "help_btn_solving",
                Do<HelpController>("ShowRules", false), Do<HelpController>("IsHelpPage", true), Do<HelpController>("ShowHelp", true));
            Button("GameplayButton", helpInner, labels, "help_btn_gameplay",
                Do<HelpController>("ShowHelp", false), Do<HelpController>("IsHelpPage", false), Do<HelpController>("ShowRules", true));
            Button("TutorialButton", helpInner, labels, "menu_btn_tutorial", Do<HelpController>("GoTutorial"));
            // Close hides both page sets before leaving help for the menu.
            Button("CloseButton", helpInner, labels, "common_btn_close", Do<HelpController>("ShowHelp", false), Do<HelpController>("ShowRules", false),
                Do<GUI_Option>("EnableHelp", false), Do<GUI_Option>("EnableMenu", true));
            // All page containers start inactive.
            var pages = Obj("Pages", helpInner, false);
            var pagesHelp = Obj("PagesSolving", pages, false);
            // The key is "0" followed by the page number, giving help_txt_solving_01 to
            // help_txt_solving_05. This pattern only stays two digits for pages 1 to 9.
            for (int i = 1; i <= 5; i++) Label("Page" + i, pagesHelp, labels, "help_txt_solving_0" + i);
            var pagesRules = Obj("PagesGameplay", pages, false);
            var rulesPC = Obj("PC", pagesRules, false);
            for (int i = 1; i <= 5; i++) Label("Page" + i, rulesPC, labels, "help_txt_gameplay_0" + i);
            var rulesMobile = Obj("Mobile", pagesRules, false);
            // The four mobile pages use gameplay keys 01, 03, 04 and 05. For i = 1 the key stays
            // 01; from i = 2 on, i + 1 is used, so page 2 reads key 03 and key 02 is skipped.
            for (int i = 1; i <= 4; i++) Label("Page" + i, rulesMobile, labels, "help_txt_gameplay_0" + (i == 1 ? 1 : i + 1));
            var previous = Button("PreviousButton", pages, labels, "common_btn_previous", Do<HelpController>("PreviousPage"));
            var next = Button("NextButton", pages, labels, "common_btn_next", Do<HelpController>("NextPage"));
            // pagePC and pageMobile match the page counts of the two loops above, 5 and 4. Pages
            // slide by 900 units on the x axis over 0.4.
            var helpController = Add<HelpController>(help,
                "helpWindowGameObject", helpInner, "pagesGameObject", pages, "pagesHelpGameObject", pagesHelp, "pagesRulesGameObject", pagesRules,
                "previousButton", previous, "nextButton", next, "headerSolvingText", solving, "headerGameplayText", gameplay,
                "pagesEnablePC", rulesPC, "pagesEnableMobile", rulesMobile, "pagesHelp", RT(pagesHelp), "pagesRules", RT(pagesRules),
                "pagePC", 5, "pageMobile", 4,
                "hpHelp", new HelpPages { pages = RT(pagesHelp), maxPage = 5 },
                "hpRules", new HelpPages { pages = RT(pagesRules), maxPage = 5 },
                "pageStep", new Vector2(900, 0), "scrollTime", 0.4f,
                "paginations", Paginations(pages, 5), "paginationsStart", new Vector2(0, -300),
                "paginationsSize", 30f, "paginationsLength", 300f,
                "paginationsOn", Blank("pagination_on"), "paginationsOff", Blank("pagination_off"),
                "loaderBar", loaderBar);
            // The Swipe is handed the HelpController and sits on the same window object.
            Add<Swipe>(help, "swipe", helpController);

            // Credits: the text climbs and the menu comes back at the top or on any key.
            var credits = Window("CreditsWindow", canvas);
            // The header stays in place; only Roll, which holds the body text, is moved.
            Label("Header", credits, labels, "credits_txt_header");
            var roll = Obj("Roll", credits);
            Label("Body", roll, labels, "credits_txt_body");

            // Adding GUI_Option needs every window, slider and toggle above. This is why it is
            // added only after the Help and Credits windows are built.
            var option = Add<GUI_Option>(Obj("GUI_Option"),
                "optionsGameObject", options, "menuGameObject", menu, "helpGameObject", help, "creditsGameObject", credits,
                "MusicVolume", musicSlider, "SoundVolume", soundSlider, "SysCursor", cursorToggle, "FullScreen", fullToggle,
                "FullScrennImage", fullImage);
            // Authors gets the Roll transform, a start position of y = -500 and a maxPosition of
            // 700, so the roll covers 1200 units of y between the two.
            Add<Authors>(credits, "gui_Option", option, "move", roll.transform, "speed", 100f, "maxPosition", 700f,
                "startPosition", new Vector3(0, -500, 0));
        }

        // ---------- Map ----------

        static void Map()
        {
            // Every window and button label in the map is added to this list. Localize receives it
            // after Fill.
            var labels = new List<LocalizationModule>();
            MainCamera(true);
            var canvas = Canvas(true);
            var bgImage = Img("Background", canvas, "map_background");
            // Five background sprites, one per world, named map_background_world1 to
            // map_background_world5.
            var background = Add<BackgroundController>(bgImage.gameObject, "background", bgImage,
                "backgroundList", Sprites("map_background_world", Worlds));

            // The scrolled map: five world columns of eight packs, going up.
            var mapRoot = Obj("Map", canvas);
            // The pack images are children of MapContent, not of their world columns. Each column
            // holds only its stars text and its world name.
            var content = Obj("MapContent", mapRoot);
            var look = new RectTransform[PackCount];
            float top = 0;
            // The world and position loops assign a height to each of the 40 packs. For example,
            // pack 0 is at y = 200, pack 7 at 480, pack 8 (first pack of world 2) at 560, and pack
            // 39 at 1920. Each change of world adds an extra 40 units of gap.
            for (int w = 0; w < Worlds; w++)
            {
                var column = Obj("World_" + (w + 1), content);
                var columnText = Txt("Stars", column);
                Add<GUI_Map_Colum>(column, "Txt", columnText, "World", w);
                // The name keys are map_txt_pack01_name to map_txt_pack05_name.
                Label("Name", column, labels, "map_txt_pack0" + (w + 1) + "_name");
                for (int k = 0; k < PacksInWorld; k++)
                {
                    // p runs from 0 to 39. It is the pack's global number, and it names the object
                    // Pack_p.
                    int p = w * PacksInWorld + k;
                    var pack = Img("Pack_" + p, content, "map_pack").gameObject;
                    // top keeps the last pack's height, 1920, after the loop ends. MapMove uses
                    // that value below to set its range.
                    top = 200 + p * 40 + w * 40;
                    // Even packs in a world sit at x = -150 and odd packs at x = 150.
                    RT(pack).anchoredPosition = new Vector2(k % 2 == 0 ? -150 : 150, top);
                    look[p] = RT(pack);
                    var stars = Txt("Stars", pack);
                    var number = Add<TextMeshProUGUI>(Obj("Number", pack));
                    var can1 = Img("CanOpen", pack, "map_pack_can_open");
                    var can2 = Img("CanOpen2", pack, "map_pack_can_open2");
                    var overlay = Img("CanOpenOverlay", pack, "map_pack_can_open_overlay");
                    // Every pack gets its own Animator and the idle state name PackIdle.
                    Add<GUI_Map_LevelPack>(pack, "starsText", stars, "numberText", number, "Pack", p,
                        "canOpenImage", can1, "canOpenImage2", can2, "canOpenImageOverlay", overlay,
                        "clip", Add<Animator>(pack), "nameState", "PackIdle");
                }
            }
            var van = Img("Van", content, "map_van").gameObject;
            // The van's Animator goes to every GUI_Map_Level and to GUI_Map_Buttons.
            var vanAnimator = Add<Animator>(van);

            // Windows.
            var levelWindow = Window("LevelSelectWindow", canvas);
            Label("Header", levelWindow, labels, "map_txt_pack");
            var levelStatus = new Image[LevelsInPack];
            // GUI_MapData gets its component only further down, once every window it points to
            // exists.
            var gmdHolder = Obj("GUI_MapData");
            // Builds the four level slots. The loop adds each slot's status image to levelStatus,
            // which GUI_Map_Buttons receives as LevelSprite.
            for (int l = 0; l < LevelsInPack; l++)
            {
                var level = Img("Level_" + l, levelWindow, "map_level_slot").gameObject;
                levelStatus[l] = Img("Status", level, "map_level_status");
                var preview = Img("Preview", level, "map_level_preview");
                var lighter = Img("Lighter", level, "map_level_lighter");
                var starImages = new Image[LVL.StarsCount];
                // One star image per LVL.StarsCount.
                for (int s = 0; s < starImages.Length; s++) starImages[s] = Img("Star" + s, level, "map_level_star");
                Add<GUI_Map_Level>(level, "status", levelStatus[l], "prewiew", preview, "lighter", lighter, "StarSprite", starImages,
                    "Level", l, "van", vanAnimator);
                // Each slot's button calls LoadLevel with its index from 0 to 3.
                On(Add<Button>(level), Do<GUI_Map_Buttons>("LoadLevel", l));
            }
            Button("PlayButton", levelWindow, labels, "menu_btn_play", Do<GUI_Map_Buttons>("PlayWorld"));
            Button("CancelButton", levelWindow, labels, "common_btn_cancel", Do<GUI_Map_Buttons>("Cancel"));

            // The map's own options window. It gets labels and sliders, but no help or credits
            // buttons.
            var optionsWindow = Window("OptionsWindow", canvas);
            Label("Header", optionsWindow, labels, "options_txt_header");
            var mapMusic = Obj("Music", optionsWindow);
            Label("Label", mapMusic, labels, "options_txt_music");
            var mapSound = Obj("Sound", optionsWindow);
            Label("Label", mapSound, labels, "options_txt_sound");
            var mapFull = Obj("FullScreen", optionsWindow);
            Label("Label", mapFull, labels, "options_txt_fullscreen");
            var mapFullImage = Img("FullScreenImage", mapFull, "options_fullscreen_on").gameObject;
            var mapCursor = Obj("GameCursor", optionsWindow);
            Label("Label", mapCursor, labels, "options_txt_cursor");
            Button("OkButton", optionsWindow, labels, "common_btn_ok", Do<GUI_Option>("EnableOptions", false));
            // The map's options: volumes, full screen and cursor (no help or credits here).
            var mapOption = Obj("GUI_Option");
            var mapMusicSlider = Add<Slider>(Obj("MusicSlider", mapMusic));
            var mapSoundSlider = Add<Slider>(Obj("SoundSlider", mapSound));
            var mapFullToggle = Add<Toggle>(Obj("FullScreenToggle", mapFull));
            var mapCursorToggle = Add<Toggle>(Obj("GameCursorToggle", mapCursor));
            // The same four calls as the main menu, now connected to this scene's sliders and
            // toggles.
            OptionCalls(mapMusicSlider, mapSoundSlider, mapFullToggle, mapCursorToggle);
            Add<GUI_Option>(mapOption, "optionsGameObject", optionsWindow,
                "menuGameObject", Obj("Menu", mapOption, false), "helpGameObject", Obj("Help", mapOption, false),
                "creditsGameObject", Obj("Credits", mapOption, false),
                "MusicVolume", mapMusicSlider, "SoundVolume", mapSoundSlider, "SysCursor", mapCursorToggle, "FullScreen", mapFullToggle,
                "FullScrennImage", mapFullImage);
            var lockWorld = Window("LockWorldWindow", canvas);
            Label("Text", lockWorld, labels, "map_dlg_lock_world");
            var openText = Txt("PriceText", lockWorld);
            // Buy calls UnlockWorld and then HideLock, in that order.
            var buyWorld = Button("BuyButton", lockWorld, labels, "common_btn_buy", Do<GUI_Map_Buttons>("UnlockWorld"), Do<GUI_Map_Buttons>("HideLock"));
            Button("CancelButton", lockWorld, labels, "common_btn_cancel", Do<GUI_Map_Buttons>("HideLock"));
            var lockPack = Window("LockPackWindow", canvas);
            Label("Text", lockPack, labels, "map_dlg_lock_pack");
            Button("OkButton", lockPack, labels, "common_btn_ok", Do<GUI_Map_Buttons>("HideLock"));
            var lockLevel = Window("LockLevelWindow", canvas);
            Label("Text", lockLevel, labels, "map_dlg_lock_level");
            Button("OkButton", lockLevel, labels, "common_btn_ok", Do<GUI_Map_Buttons>("HideLock"));
            var thanks = Window("ThanksWindow", canvas);
            Label("Text", thanks, labels, "map_txt_world_opened");
            Button("OkButton", thanks, labels, "common_btn_ok", Do<GUI_Map_Buttons>("Thanks"));
            var openWorld = Window("OpenWorldWindow", canvas);
            // This text is not a label, so Localize leaves it alone.
            var openWorldText = Txt("Text", openWorld);
            Button("OkButton", openWorld, labels, "common_btn_ok", Do<GUI_Map_Buttons>("UnlockWorldStar"));
            var openWorldFirst = Window("OpenWorldFirstWindow", canvas);
            Label("Text", openWorldFirst, labels, "map_dlg_lock_world_stars");
            var hasReceipts = Window("HasReceiptsWindow", canvas);
            Label("Text", hasReceipts, labels, "receipts_txt_header");
            Button("OkButton", hasReceipts, labels, "common_btn_ok", Do<GUI_Map_Buttons>("HideHasReceipts"));
            var receiptHelp = Window("ReceiptsEmptyWindow", canvas);
            Label("Text", receiptHelp, labels, "receipts_txt_empty");
            // Ok switches the window off directly, without going through a controller.
            Button("OkButton", receiptHelp, labels, "common_btn_ok", Do(receiptHelp, "SetActive", false));
            var shop = Window("ShopWindow", canvas);
            Label("Text", shop, labels, "map_dlg_buy_level");
            var noVideo = Window("NoVideoWindow", canvas);
            // Buy asks the ad service for a video (OnVideoSuccess on its end); there is none here, so it says no video.
            Button("BuyButton", shop, labels, "common_btn_buy", Do(noVideo, "SetActive", true));
            Button("CancelButton", shop, labels, "common_btn_cancel", Do<GUI_Map_FreeWorld>("ShowWindow", false));
            Button("OkButton", noVideo, labels, "common_btn_ok", Do(noVideo, "SetActive", false));

            // Earned trophies show one at a time.
            var trophyWindow = Window("TrophyWindow", canvas);
            Label("Header", trophyWindow, labels, "trophies_txt_new");
            // The icon, name, description and reward children are created inside the Add call
            // itself.
            var trophiesGui = Add<Trophies_GUI>(Obj("Trophies_GUI"), "trophiesWindow", trophyWindow,
                "trophieImage", Img("Icon", trophyWindow, "trophy"), "trophieName", Txt("Name", trophyWindow),
                "trophieDescription", Txt("Description", trophyWindow), "trophieReward", Txt("Reward", trophyWindow));
            Button("OkButton", trophyWindow, labels, "common_btn_ok", Do<Trophies_GUI>("NextTrophie"));

            // GUI_MapData is added to the object that was made before the level loop.
            var gmd = Add<GUI_MapData>(gmdHolder,
                "LevelSelect", levelWindow, "Options", optionsWindow, "LockWorld", lockWorld, "LockPack", lockPack,
                "LockLevel", lockLevel, "Thanks", thanks, "openWorldWindow", openWorld, "openWorldFirstWindow", openWorldFirst,
                "hasReceipts", hasReceipts, "Van", van,
                "Open", Blank("map_pack_open"), "Close", Blank("map_pack_close"),
                "LevelOpen", Blank("map_level_open"), "LevelClose", Blank("map_level_close"),
                "LevelStar", Blank("map_star"), "LevelNonStar", Blank("map_star_empty"), "Transparent", Blank("transparent"),
                "normalColor", Color.white, "hoveredColor", new Color(1f, 0.9f, 0.5f, 1));

            // The buttons bar (hidden while the first world-open animation runs).
            var bar = Obj("Buttons", canvas);
            var play = Button("PlayButton", bar, labels, "menu_btn_play", Do<GUI_Map_Buttons>("Play"));
            var trophiesButton = Button("TrophiesButton", bar, labels, "menu_btn_trophies", Do<GUI_Map_Buttons>("OpenTrophies"));
            var receiptsButton = Button("ReceiptsButton", bar, labels, "menu_btn_receipts", Do<GUI_Map_Buttons>("OpenReceipts"));
            Button("TutorialButton", bar, labels, "menu_btn_tutorial", Do<GUI_Map_Buttons>("OpenTutorial"));
            Button("OptionsButton", bar, labels, "menu_btn_options", Do<GUI_Option>("EnableOptions", true));
            Button("ExitButton", bar, labels, "common_btn_menu", Do<GUI_Map_Buttons>("Exit"));
            var moneyText = Txt("Money", bar);
            var money = Add<GUI_MapMoney>(moneyText.gameObject, "money", moneyText);
            // The map's Play button is created after GUI_MapData, so it is set on that component
            // afterwards.
            Set(gmd, "buttonPlay", play.gameObject);
            // Up and Down are passed no label list and no key. That only works because Button
            // skips Label when key is null; a key with a null list would throw in Label.
            var up = Button("UpButton", canvas, null, null);
            var down = Button("DownButton", canvas, null, null);

            // Min is -(1920 - 200) = -1720 and Max is 0. This lets MapContent move from the lowest
            // pack up to the top pack.
            var mapMove = Add<MapMove>(mapRoot, "Min", -(top - 200), "Max", 0f, "speed", 400f, "maps", new[] { RT(content) },
                "GMD", gmd, "look", look, "guiDownBorder", 0.1f, "shiftPosition", 250f);
            // Up and Down move the map at the same speed, 300, in opposite directions.
            Add<GUI_Map_Pointer>(up.gameObject, "speed", -300f, "MM", mapMove);
            Add<GUI_Map_Pointer>(down.gameObject, "speed", 300f, "MM", mapMove);

            // prices starts empty, alongside copies of both price tables.
            var openWorldComp = Add<GUI_Map_OpenWorld>(lockWorld, "openText", openText, "buttonOk", buyWorld,
                "prices", new int[0], "pricesPremium", (int[])WorldPricesPremium.Clone(), "pricesFreemium", (int[])WorldPricesFreemium.Clone());
            var freeWorld = Add<GUI_Map_FreeWorld>(Obj("GUI_Map_FreeWorld"), "shopWindow", shop, "noVideo", noVideo,
                "purchaseId", "level_unlock");
            // Unlike the menu's bars, this one leads to Scenes.level and destroys the buttons bar.
            var loaderBar = Bar(canvas, "LoaderBar", new[] { bar }, false, Scenes.level);

            // Camera.main looks for an enabled camera tagged MainCamera, which MainCamera()
            // created above. If none is found, cam stays null.
            Add<GUI_Map_Buttons>(Obj("GUI_Map_Buttons"),
                "van", vanAnimator, "Up", up, "Down", down, "MM", mapMove, "openWorldText", openWorldText,
                "cam", Camera.main == null ? null : Camera.main.transform, "LevelSprite", levelStatus, "GMD", gmd, "BC", background,
                "OW", openWorldComp, "GMFW", freeWorld, "loaderBar", loaderBar,
                "hidenObj", new[] { bar, up.gameObject, down.gameObject }, "trophies", trophiesButton.gameObject,
                "receiptHelp", receiptHelp, "receiptsButton", receiptsButton, "trophiesGUI", trophiesGui);

            // Cheats (Cheats.txt beside the game): the map's keys.
            var cheat = Obj("Cheat");
            // The cheat panel starts inactive.
            var cheatPanel = Obj("CheatPanel", cheat, false);
            // Scenes.map is passed to Cheats as activeScene.
            Add<Cheats>(cheat, "cam", Camera.main == null ? null : Camera.main.transform, "Shop", shop, "GMM", money,
                "selectLevel", levelWindow, "cheat", cheatPanel, "activeScene", Scenes.map);
            // GUI_Map gets the map root and the cheat object.
            Add<GUI_Map>(Obj("GUI_Map"), "Map", mapRoot, "Cheat", cheat);

            // A cover that fades the map in, and the editor's guides that go at load.
            Add<Disabler>(Img("FadeIn", canvas, "black").gameObject, "timeout", 0.5f);
            // EditorGuides carries Destroyer.
            Add<Destroyer>(Obj("EditorGuides", canvas));

            // Map has the same five screen points as the other menu scenes.
            ScreenPoints();
            Fill();
            Localize(labels);
        }

        // ---------- Comics ----------

        static void Comics()
        {
            // Comics builds no label list and calls no Localize.
            MainCamera(true);
            var canvas = Canvas(true);
            // The three backgrounds are SpriteRenderers on root objects, outside the canvas.
            var backs = new SpriteRenderer[3];
            for (int i = 0; i < backs.Length; i++)
            {
                backs[i] = Add<SpriteRenderer>(Obj("Background" + i));
                backs[i].sprite = Blank("comics_background_" + i);
            }
            var comic = Obj("Comic");
            var animator = Add<Animator>(comic);
            var text = Txt("Text", canvas);

            // The first comic has pages dialog_txt_01_01 to dialog_txt_01_06.
            var first = Pages("dialog_txt_01_0", 6);
            var second = Pages("dialog_txt_02_0", 5);
            // The two Dialogues_Data entries use pack 0 and pack PackCount, the same packs as the
            // two DialogueTime entries in Loader. The background flags choose renderers: the first
            // comic uses background 0, and the second uses backgrounds 1 and 2.
            Add<Dialogues_Controller>(Obj("Dialogues_Controller"), "showText", text, "anim", animator, "firstFrameDelay", 1f,
                "background", backs, "data", new[]
                {
                    new Dialogues_Data { pack = 0, controller = new RuntimeAnimatorController("comics_01"),
                        background = new[] { true, false, false }, pages = first },
                    new Dialogues_Data { pack = PackCount, controller = new RuntimeAnimatorController("comics_02"),
                        background = new[] { false, true, true }, pages = second },
                });

            // The level music starts with the dialogue and goes on into the level.
            var music = Obj("Audio_GriddleMusick");
            // Four level themes are handed over as Clips, and the object's own AudioSource is
            // handed over as MainTeme.
            Add<Audio_GriddleMusick>(music, "MainTeme", Add<AudioSource>(music), "Clips", new[]
            {
                AudioClip.Create("level_theme_01", 120f), AudioClip.Create("level_theme_02", 100f),
                AudioClip.Create("level_theme_03", 90f), AudioClip.Create("level_theme_04", 110f),
            });
            // Comics ends with Fill and no Localize.
            Fill();
        }

        /// <summary>
        /// Builds count pages whose keys and animation names count from 1. For example,
        /// Pages("dialog_txt_02_0", 5) gives keys dialog_txt_02_01 to dialog_txt_02_05 and
        /// animations Page1 to Page5.
        /// </summary>
        static Dialogues_Pages[] Pages(string keyStem, int count)
        {
            // With a count of 0, an empty array is returned.
            var pages = new Dialogues_Pages[count];
            for (int i = 0; i < count; i++)
                pages[i] = new Dialogues_Pages
                {
                    key = keyStem + (i + 1), animation = "Page" + (i + 1),
                    // The first page holds the screen a moment; the others go on by themselves after 5 s.
                    lockScreen = i == 0 ? 1f : 0.3f, autoClick = 5,
                };
            // The caller gets a new array.
            return pages;
        }

        // ---------- Trophies ----------

        static void Trophies()
        {
            // The trophy names and tooltips are not labels; only the header and the three buttons
            // are localized.
            var labels = new List<LocalizationModule>();
            MainCamera(true);
            var canvas = Canvas(true);
            Img("Background", canvas, "trophies_background");
            Label("Header", canvas, labels, "trophies_txt_header");
            const int perPage = 8;
            // (19 + 8 - 1) / 8 = 26 / 8 = 3 in integer division, which rounds up: 19 trophies fill
            // three pages of eight.
            int pageCount = (19 + perPage - 1) / perPage;
            var pages = new GameObject[pageCount];
            // Only Page1 starts active.
            for (int p = 0; p < pageCount; p++) pages[p] = Obj("Page" + (p + 1), canvas, p == 0);
            // Every TrophieId is placed by its numeric value i, on page i / 8, in column i % 4,
            // and in the top row (y = 120) when i % 8 is below 4. For example, id 10 lands on page
            // index 1 at x = 150, y = 120. This only works for values 0 to 23; anything higher
            // would index past the three pages.
            foreach (TrophieId id in Enum.GetValues(typeof(TrophieId)))
            {
                int i = (int)id;
                var trophy = Img("Trophy_" + i, pages[i / perPage], "trophy_" + id).gameObject;
                // The four columns are at x = -450, -150, 150 and 450.
                RT(trophy).anchoredPosition = new Vector2(-450 + (i % 4) * 300, (i % perPage) < 4 ? 120 : -120);
                // A BoxCollider2D is added to each trophy.
                Add<BoxCollider2D>(trophy);
                var tip = Img("Tooltip", trophy, "trophies_tooltip");
                // The tooltip image starts at the same transparent color UIShowHide is given as
                // hide.
                tip.color = new Color(1, 1, 1, 0);
                var name = Txt("Name", tip.gameObject);
                var description = Txt("Description", tip.gameObject);
                var reward = Txt("Reward", tip.gameObject);
                var hidden = new Color(0, 0, 0, 0);
                var uis = Add<UIShowHide>(tip.gameObject, "image", tip, "show", Color.white, "hide", new Color(1, 1, 1, 0), "time", 0.2f);
                var uits = Add<UITextShowHide>(trophy, "text", new[] { name, description, reward },
                    "show", Color.black, "hide", hidden, "time", 0.2f);
                // The three texts start at the same hidden color given to UITextShowHide.
                foreach (var t in new[] { name, description, reward }) t.color = hidden;
                var clipObj = Obj("Glow", trophy);
                var done = Img("Done", trophy, "trophy_done_" + id);
                // The Done image starts disabled.
                done.enabled = false;
                // Each TrophiesToltip gets its own Glow child with an Animator, and the state name
                // Glow.
                Add<TrophiesToltip>(trophy, "image", done, "id", id, "UIS", uis, "UITS", uits,
                    "name", name, "description", description, "reward", reward,
                    "clipObj", clipObj, "clip", Add<Animator>(clipObj), "nameState", "Glow");
            }
            // The shared tooltip panel the room's artwork keeps.
            var shared = Img("TrophyTooltip", canvas, "trophies_tooltip");
            // The shared panel's image, texts and icon all start transparent, matching the hide
            // colors given below.
            shared.color = new Color(1, 1, 1, 0);
            var header = Txt("Header", shared.gameObject);
            var body = Txt("Description", shared.gameObject);
            header.color = body.color = new Color(0, 0, 0, 0);
            var icon = Img("Icon", shared.gameObject, "trophy");
            icon.color = new Color(1, 1, 1, 0);
            // TT is passed as null.
            Add<TrophieObj>(shared.gameObject, "rect", RT(shared.gameObject), "icon", icon,
                "header", header, "description", body,
                "UIS", Add<UIShowHide>(shared.gameObject, "image", shared, "show", Color.white, "hide", new Color(1, 1, 1, 0), "time", 0.2f),
                "UITS", Add<UITextShowHide>(header.gameObject, "text", new[] { header, body }, "show", Color.black, "hide", new Color(0, 0, 0, 0), "time", 0.2f),
                "TT", null);

            var previous = Button("PreviousButton", canvas, labels, "common_btn_previous", Do<TrophiesRoom>("PreviousPage"));
            var next = Button("NextButton", canvas, labels, "common_btn_next", Do<TrophiesRoom>("NextPage"));
            Button("BackButton", canvas, labels, "common_btn_back", Do<TrophiesRoom>("Menu"));
            // One pagination marker per page, three in all, placed from (0, -330).
            var room = Add<TrophiesRoom>(Obj("TrophiesRoom"), "btnPrevious", previous, "btnNext", next, "trophiePages", pages,
                "paginations", Paginations(canvas, pageCount), "paginationsStart", new Vector2(0, -330),
                "paginationsSize", 30f, "paginationsLength", 300f,
                "paginationsOn", Blank("pagination_on"), "paginationsOff", Blank("pagination_off"));
            // Swipe sits on TrophiesRoom's object and is handed that room.
            Add<Swipe>(room.gameObject, "swipe", room);
            ScreenPoints();
            Fill();
            Localize(labels);
        }

        // ---------- pieces ----------

        static RectTransform RT(GameObject go) => (RectTransform)go.transform;

        /// <summary>
        /// The true argument includes inactive objects in the search. The object itself is checked
        /// before its children.
        /// </summary>
        static T Find<T>(GameObject go) where T : Component => go.GetComponentInChildren<T>(true);

        /// <summary>
        /// Places an orthographic camera at z = -10 with size 5. Zoomer's baseSize matches that
        /// size. With zoomer set to false, the method returns before adding Zoomer and Cameroid.
        /// </summary>
        static void MainCamera(bool zoomer)
        {
            var go = Obj("Main Camera");
            go.tag = "MainCamera";
            var cam = Add<Camera>(go);
            cam.orthographicSize = 5;
            go.transform.position = new Vector3(0, 0, -10);
            if (!zoomer) return;
            Add<Zoomer>(go, "cam", cam, "baseSize", 5f);
            Add<Cameroid>(go, "mainCamera", cam);
        }

        /// <summary>
        /// Creates a root Canvas object. The caller decides whether Canvaser goes on it.
        /// </summary>
        static GameObject Canvas(bool canvaser)
        {
            var go = Obj("Canvas");
            Add<Canvas>(go);
            if (canvaser) Add<Canvaser>(go);
            return go;
        }

        /// <summary>
        /// The sprite is created from the given name. active is passed on to Obj, so the image can
        /// be made inactive from the start.
        /// </summary>
        static Image Img(string name, GameObject parent, string sprite, bool active = true)
        {
            var image = Add<Image>(Obj(name, parent, active));
            image.sprite = Blank(sprite);
            return image;
        }

        static Text Txt(string name, GameObject parent)
        {
            return Add<Text>(Obj(name, parent));
        }

        /// <summary>
        /// labels must not be null: the module is added to it right away.
        /// </summary>
        static Text Label(string name, GameObject parent, List<LocalizationModule> labels, string key)
        {
            var text = Txt(name, parent);
            labels.Add(Module(key, text));
            return text;
        }

        /// <summary>A button: an image with the four state sprites, its label when a key is given, and its On Click calls.</summary>
        static GUI_ButtonState Button(string name, GameObject parent, List<LocalizationModule> labels, string key, params Call[] onClick)
        {
            // The art stem comes from the name with every "Button" removed and the result
            // lowercased. For example, PlayButton gives btn_play, with btn_play_hover,
            // btn_play_pressed and btn_play_disable for the other states. The normal sprite is the
            // one Img already set.
            string art = "btn_" + name.Replace("Button", "").ToLowerInvariant();
            var image = Img(name, parent, art);
            var go = image.gameObject;
            var button = Add<Button>(go);
            var state = Add<GUI_ButtonState>(go, "buttonImage", image, "buttonButton", button,
                "normal", image.sprite, "hover", Blank(art + "_hover"), "pressed", Blank(art + "_pressed"), "disable", Blank(art + "_disable"));
            // A null key creates no label and never reads labels.
            if (key != null) Label("Label", go, labels, key);
            // The click calls are handed to On in the order they were written.
            On(button, onClick);
            return state;
        }

        /// <summary>The options' volume sliders and toggles, wired to GUI_Option.</summary>
        static void OptionCalls(Slider music, Slider sound, Toggle fullScreen, Toggle cursor)
        {
            // Each control is connected to one GUI_Option method; here, the music slider calls
            // MusicSliderValueChange.
            On(music, Do<GUI_Option>("MusicSliderValueChange"));
            On(sound, Do<GUI_Option>("SoundSliderValueChange"));
            On(fullScreen, Do<GUI_Option>("SetFullScreen"));
            On(cursor, Do<GUI_Option>("SetCursor"));
        }

        static GameObject Window(string name, GameObject parent)
        {
            // The sprite name comes from the name without "Window", lowercased. For example,
            // LockWorldWindow uses window_lockworld.
            var go = Img(name, parent, "window_" + name.Replace("Window", "").ToLowerInvariant()).gameObject;
            // The window is switched off before the Window component is added.
            go.SetActive(false);
            Add<Window>(go);
            return go;
        }

        /// <summary>
        /// Each marker's own object, its RectTransform and its Image are handed to its Pagin. Every
        /// marker starts with the pagination_off sprite.
        /// </summary>
        static Pagin[] Paginations(GameObject parent, int count)
        {
            var list = new Pagin[count];
            for (int i = 0; i < count; i++)
            {
                var image = Img("Pagination" + i, parent, "pagination_off");
                list[i] = Add<Pagin>(image.gameObject, "obj", image.gameObject, "rect", RT(image.gameObject), "img", image);
            }
            return list;
        }

        /// <summary>
        /// Names count from 1. For example, Sprites("loader_bar_", 4) gives loader_bar_1 to
        /// loader_bar_4.
        /// </summary>
        static Sprite[] Sprites(string stem, int count)
        {
            var list = new Sprite[count];
            for (int i = 0; i < count; i++) list[i] = Blank(stem + (i + 1));
            return list;
        }

        static Sprite[] LangSprites(string stem)
        {
            // de, en, fr, ru as GUI_ButtonState_Localizator orders them.
            return new[] { Blank(stem + "_de"), Blank(stem + "_en"), Blank(stem + "_fr"), Blank(stem + "_ru") };
        }

        /// <summary>
        /// Makes one Logo entry for each of the 15 platform names. A name containing "freemium"
        /// uses the logo_free sprites; every other name uses the logo sprites. Each entry holds
        /// four language variants.
        /// </summary>
        static GameObject Logo(GameObject parent)
        {
            var image = Img("Logo", parent, "logo");
            var logos = new List<Logo>();
            foreach (var platform in new[] { "windows_solrozo_premium", "windows_bfg_premium", "windows_mpc_premium", "windows_fgp_premium",
                "windows_mrg_premium", "windows_gt_premium", "windows_fgd_premium", "mac_solrozo_premium", "mac_bfg_premium",
                "mac_appstore_freemium", "appstore_freemium", "appstore_paymium", "googleplay_freemium", "googleplay_paymium", "amazonappstore_premium" })
            {
                string stem = platform.Contains("freemium") ? "logo_free" : "logo";
                logos.Add(new Logo { platform = platform, logoRu = Blank(stem + "_ru"), logoEn = Blank(stem + "_en"), logoDe = Blank(stem + "_de"), logoFr = Blank(stem + "_fr") });
            }
            Add<LogoController>(image.gameObject, "logoImage", image, "logotypes", logos.ToArray());
            return image.gameObject;
        }

        static void Copyright(GameObject parent)
        {
            var text = Txt("Copyright", parent);
            // The text and its controller share one object.
            Add<Copyright_Controller>(text.gameObject, "copyrightText", text);
        }

        /// <summary>A scene's loading screen (hidden until LoadLevel) and its LoaderBar.</summary>
        static LoaderBar Bar(GameObject canvas, string name, GameObject[] destroys, bool shown, string levelName = null)
        {
            // Builds the loading screen image with a bar, a text and a spinner rotated by (0, 0,
            // -180). The LoaderBar itself sits on a separate root object named after name.
            var screen = Img("LoadingScreen", canvas, "loader_screen", shown).gameObject;
            var bar = Img("Bar", screen, "loader_bar");
            var text = Txt("Text", screen);
            var spinner = Img("Spinner", screen, "loader_spinner");
            Add<Rotator>(spinner.gameObject, "rotation", new Vector3(0, 0, -180), "obj", spinner.transform);
            // A null levelName falls back to Scenes.mainMenu. fillAmount starts at 0.
            return Add<LoaderBar>(Obj(name), "loaderBar", screen, "levelName", levelName ?? Scenes.mainMenu, "bar", bar, "loaderText", text,
                "sprites", Sprites("loader_bar_", 4), "fillAmount", 0f, "destroys", destroys);
        }

        /// <summary>Points of the screen for drags and swipes (Kit.ScreenPoint: the pointer goes there).</summary>
        internal static void ScreenPoints()
        {
            // Each point is a new root object, so calling ScreenPoints twice in one scene would
            // create two objects with every name.
            void Point(string name, float x, float y)
            {
                var go = new GameObject(name);
                go.AddComponent<ScreenPoint>().at = new Vector2(x, y);
            }
            // Top, Middle and Bottom share x = 683. Left, Middle and Right share y = 384.
            Point("ScreenTop", 683, 650);
            Point("ScreenMiddle", 683, 384);
            Point("ScreenBottom", 683, 150);
            Point("ScreenLeft", 250, 384);
            Point("ScreenRight", 1100, 384);
        }

        /// <summary>
        /// Either text or textMeshPro may be left null. Every Label call sets only the UI Text.
        /// </summary>
        static LocalizationModule Module(string key, Text text = null, TMP_Text textMeshPro = null)
        {
            var m = new LocalizationModule();
            Set(m, "key", key);
            Set(m, "localizableText", text);
            Set(m, "localizableTextMeshPro", textMeshPro);
            return m;
        }

        /// <summary>
        /// The scene's LocalizationController, made after Fill on an object Fill does not see, so
        /// each label keeps only the text it names.
        /// </summary>
        static void Localize(List<LocalizationModule> labels)
        {
            // The controller is created here instead of inside the list passed to Fill.
            var go = new GameObject("LocalizationController");
            var c = go.AddComponent<LocalizationController>();
            // ToArray copies the list, so labels added after this call do not reach the
            // controller.
            Set(c, "localizationModules", labels.ToArray());
        }
    }
}
