/*
 * The level scenes, as the engine would load them from their scene files: Gameplay (the Griddle
 * board, or the cells board with --board cells), Tutorial, MiniGame and Receipts; and the board
 * as text for the `board` command.
 * Objects are made in the order their Awake must run: the camera, the board's controllers (their
 * gates), then GriddleLoader, which spawns the board in its Awake, then what reads the board.
 * Griddle cells are named by GriddleSpawnBoard "X=i; Y=j" (i the column, j the row); commands name
 * them without the space: X=3;Y=4. Cells of the cells board are named "row_column" by GameplayController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// Builds each level scene in code through Kit. Every builder follows the same outline: it
    /// makes the objects and sets their component fields, wires button calls with On, and ends with
    /// EndScene. Any reference a builder leaves unset is therefore filled by Kit.Fill, and any
    /// Do&lt;T&gt; call it wires is resolved there.
    /// </summary>
    public static class LevelScenes
    {
        /// <summary>
        /// A board value of "cells" picks CellsBoard for the level scene; any other value, null
        /// included, picks the Griddle board. The tutorial scene always gets the Griddle builder,
        /// with its own scene name, which reaches Cheats as activeScene.
        /// </summary>
        public static void Register(string board)
        {
            if (board == "cells") Engine.RegisterScene(Scenes.level, CellsBoard);
            else Engine.RegisterScene(Scenes.level, () => GriddleBoard(Scenes.level));
            Engine.RegisterScene(Scenes.tutorial, () => GriddleBoard(Scenes.tutorial));
            Engine.RegisterScene(Scenes.miniGame, MiniGame);
            Engine.RegisterScene(Scenes.receipts, ReceiptsRoom);
        }

        // ---------- pieces every scene has ----------

        static readonly List<LocalizationModule> labels = new List<LocalizationModule>();
        /// <summary>
        /// Every cell prefab and every mini-game card holds its ScreenPoint at this same spot, so a
        /// `mouse` or `drag` on any of them moves the pointer to one place. The cancel area sits at
        /// the same height, 384, but further right.
        /// </summary>
        static readonly Vector2 ScreenCentre = new Vector2(683, 384);

        /// <summary>
        /// Built first in every scene. The "MainCamera" tag lets Kit.Make return this camera for
        /// any unset Camera field, instead of making a blank child object for it. An orthographic
        /// size of 5 shows ten units top to bottom, which matches the canvas scale in UiCanvas.
        /// </summary>
        static Camera MainCamera()
        {
            // Made through Obj, so the camera is in Kit's made list, and its Cameroid and Zoomer
            // get their other unset fields filled at EndScene.
            var go = Obj("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -10);
            var cam = Add<Camera>(go, "orthographicSize", 5f);
            Add<Cameroid>(go, "mainCamera", cam);
            Add<Zoomer>(go, "cam", cam, "baseSize", 5f);
            return cam;
        }

        /// <summary>
        /// Each scene builder calls this once, and every HUD element and window of the scene hangs
        /// under the canvas it returns.
        /// </summary>
        static GameObject UiCanvas(string name)
        {
            var go = Obj(name);
            // At this scale a UI offset of 384 pixels is 384 × 10 / 768 = 5 units, which is the
            // camera's half height.
            go.transform.localScale = Vector3.one * (10f / 768); // a camera canvas: 768 pixels span the camera's 10 units
            Add<Canvas>(go);
            Add<Canvaser>(go);
            return go;
        }

        /// <summary>A window that starts hidden.</summary>
        static GameObject Win(string name, GameObject parent, string titleKey = null)
        {
            // Obj switches the object off only after parenting it, so the window is hidden from
            // its first frame. Its Window component and its title label are still on it, and Fill
            // still fills them.
            var go = Obj(name, parent, active: false);
            Add<Window>(go);
            // The title is a keyed Label, so it only gets its text when the scene's
            // LocalizationController runs.
            if (titleKey != null) Label("Title", go, titleKey);
            return go;
        }

        /// <summary>A UI text; with a key, the scene's LocalizationController fills it.</summary>
        static Text Label(string name, GameObject parent, string key = null)
        {
            // Add reuses a component that is already there. A fresh object from Obj has none, so
            // this adds the Text.
            var t = Add<Text>(Obj(name, parent));
            if (key != null)
            {
                // The module is only recorded in the static labels list here. It reaches a
                // controller in EndScene, so a Label made after EndScene is left out until the
                // next scene's EndScene.
                var m = new LocalizationModule();
                Set(m, "key", key);
                Set(m, "localizableText", t);
                labels.Add(m);
            }
            return t;
        }

        /// <summary>A UI button (its onClick is what `click` stands for), with a label.</summary>
        static GameObject Btn(string name, GameObject parent, string key = null, bool active = true)
        {
            // The Button added here is the Selectable that Kit.On looks up. Calling On on an
            // object made without one gives a null key to the weak table, which throws.
            var go = Obj(name, parent, active);
            Add<Image>(go);
            Add<Button>(go);
            // The label is a child named "Label" with its own Text, so the button's Image and
            // Button stay on the parent.
            if (key != null) Label("Label", go, key);
            return go;
        }

        /// <summary>The sprite states of a button made by Btn, on its own image and button.</summary>
        static GUI_ButtonState ButtonState(GameObject b) =>
            Add<GUI_ButtonState>(b, "buttonImage", b.GetComponent<Image>(), "buttonButton", b.GetComponent<Button>());

        /// <summary>A call on the level's Griddle_Button_Menu.</summary>
        static Call M(string method, object arg = null) => Do<Griddle_Button_Menu>(method, arg);

        /// <summary>
        /// Without a sprite name the renderer's sprite stays null. Fill only fills the fields of
        /// MonoBehaviour components, so it never gives a SpriteRenderer a sprite.
        /// </summary>
        static SpriteRenderer SR(string name, GameObject parent, bool active = true, string sprite = null)
        {
            var r = Add<SpriteRenderer>(Obj(name, parent, active));
            if (sprite != null) r.sprite = Blank(sprite);
            return r;
        }

        /// <summary>Fills the unset references, then the scene's labels (a LocalizationController made outside the fill, its text-mesh slots stay empty).</summary>
        static void EndScene()
        {
            // Fill runs before the controller exists. Every Do<T> call wired in the scene is
            // resolved here against the single instance of T, so each T must already be added by
            // this point. If T has no instance, or more than one, the call's target stays null.
            Fill();
            // Made with new GameObject rather than Obj, so this object is never in Kit's made list
            // and Fill never sees it.
            var go = new GameObject("Localization");
            // Set copies the list's array into a LocalizationModule array if the field's element
            // type differs. The static list is cleared afterwards so the next scene starts with no
            // labels.
            Set(go.AddComponent<LocalizationController>(), "localizationModules", labels.ToArray());
            labels.Clear();
        }

        /// <summary>
        /// The clips are numbered from 1. For example, Clips("level_music_", 3, 90f) gives
        /// level_music_1, level_music_2 and level_music_3, each made with the same length.
        /// </summary>
        static AudioClip[] Clips(string name, int count, float length) =>
            Enumerable.Range(1, count).Select(i => AudioClip.Create(name + i, length)).ToArray();

        // ---------- the Griddle board (Gameplay and Tutorial) ----------

        const float Step = 0.5f, Gap = 0.1f;
        /// <summary>
        /// 5 × 0.5 + 0.1 = 2.6, the span of one five-cell desk plus the gap after it. It is the
        /// step between desks, borders and side props. C works the same way: C(7, 4) = (3.5 + 0.1,
        /// -2) and C(-2, 7) = (-1.1, -3.6), which lies left of the board in the clue margin.
        /// </summary>
        static readonly float Desk = 5 * Step + Gap;

        /// <summary>A cell's place under the Cells object (x the column, y the row).</summary>
        static Vector3 C(float x, float y) =>
            new Vector3(Step * x + Gap * Mathf.Floor(x / 5), -(Step * y + Gap * Mathf.Floor(y / 5)), 0);

        /// <summary>
        /// Gameplay and Tutorial share this builder. Only the scene name passed to Cheats tells
        /// them apart.
        /// </summary>
        static void GriddleBoard(string scene)
        {
            // The camera must exist and carry its tag before Fill, so that Camera fields resolve
            // to it.
            var cam = MainCamera();
            var canvas = UiCanvas("Canvas");

            // The board in the world: desks, cells, clue numbers and props under the moving part.
            var board = Obj("Board");
            var moved = Obj("MovedBoard", board);
            var descs = Obj("Descs", moved);
            var cells = Obj("Cells", moved);
            var numbers = Obj("Numbers", moved);
            // The number desks slide from and back to zero (Griddle_ZoomerNumberDesk); the clues sit at the margin inside them.
            var deskLeft = Obj("DeskLeft", moved);
            // Each desk is the parent of its clue numbers, so moving a desk carries its numbers
            // with it.
            var deskUp = Obj("DeskUp", moved);
            var numbersLeft = Obj("NumbersLeft", deskLeft);
            var numbersUp = Obj("NumbersUp", deskUp);
            // The order is fixed by the scripts below. Index 0 (Borders) gets
            // Griddle_ZoomerNumberRenderer, index 3 (Props) goes to GriddleFinish as proops, and
            // GriddleSpawnProops receives all four in this order.
            var propParents = new[] { Obj("Borders", moved), Obj("DescsLeft", numbersLeft), Obj("DescsUp", numbersUp), Obj("Props", moved) };

            // Prefabs: cell, desk, clue number, props, special money, hint marker, level music.
            var cellPrefab = Prefab("Cell");
            // The TextMesh and MeshRenderer both sit on this one child, so the number's text and
            // its renderer move together.
            var cellNumber = Obj("Number", cellPrefab);
            Add<ScreenPoint>(cellPrefab, "at", ScreenCentre);
            // The prefab is in Kit's made list. Fill therefore gives any GriddleCell field still
            // unset a blank child on the prefab itself, and the copies made from it carry that
            // child.
            Add<GriddleCell>(cellPrefab,
                "cellTransform", cellPrefab.transform,
                "cell", SR("Cell", cellPrefab), "shadow", SR("Shadow", cellPrefab), "onHover", SR("OnHover", cellPrefab),
                "number", Add<TextMesh>(cellNumber), "numberMesh", Add<MeshRenderer>(cellNumber),
                "blink", SR("Blink", cellPrefab), "paintCell", SR("PaintCell", cellPrefab),
                "theCollider", Add<BoxCollider2D>(cellPrefab), "tutorialSelector", SR("TutorialSelector", cellPrefab));
            // The desk prefab has only a renderer. Its sprite stays null, because Fill does not
            // fill SpriteRenderer fields.
            var descPrefab = Prefab("Desc");
            Add<SpriteRenderer>(descPrefab);
            var numberPrefab = Prefab("ClueNumber");
            Add<TextMeshPro>(numberPrefab);
            // The renderer is disabled rather than the object made inactive, so the "Done" child
            // exists but draws nothing until it is enabled.
            SR("Done", numberPrefab).enabled = false;
            // A local helper for the four prop prefabs, each of which is only a SpriteRenderer.
            GameObject Prop(string name) { var p = Prefab(name); Add<SpriteRenderer>(p); return p; }
            GameObject corner = Prop("BorderCorner"), border = Prop("Border"), numberDesc = Prop("NumberDesc"), decor = Prop("Decor");
            // Given its own coin sprite because a SpriteRenderer is never filled. The prefab
            // reaches Griddle_Desc as money.
            var money = Prefab("SpecialMoney");
            Add<SpriteRenderer>(money).sprite = Blank("Coin");
            Add<Griddle_SpecialMoney_Animation>(money, "money", money.transform, "p", Add<ParticleSystem>(money));
            // The hint marker's prefab goes to Griddle_Button_Toltip as toltip, with its own
            // transform set as the tooltip's transform.
            var marker = Prefab("HintMarker");
            Add<SpriteRenderer>(marker).sprite = Blank("HintMarker");
            Add<Griddle_SingleToltip>(marker, "toltip", marker.transform);
            // Three music clips of 90 each and one AudioSource on the prefab. GriddleLoader
            // receives the prefab as MainTeme.
            var music = Prefab("Audio_GriddleMusick");
            Add<Audio_GriddleMusick>(music, "Clips", Clips("level_music_", 3, 90f), "MainTeme", Add<AudioSource>(music));

            // The HUD: panels that slide in, money, hints, bonus, pause, paint switch, errors.
            var top = Obj("TopPanel", canvas);
            var bottom = Obj("BottomPanel", canvas);
            var moneyText = Label("Money", top);
            // Both pause buttons use the same label key. The mobile one starts inactive, and both
            // are handed to Griddle_MobileGuiCostomize.
            var pause = Btn("PauseButton", top, "common_btn_menu");
            var mobilePause = Btn("MobilePauseButton", top, "common_btn_menu", active: false);
            // Made without a key so the switch has no automatic label. Its own Label child is made
            // next, and its object goes to Griddle_Clicker as text.
            var paintSwitch = Btn("PaintSwitch", top);
            var switchLabel = Label("Label", paintSwitch);
            // The thumb starts inactive. It is shared by Griddle_Clicker, as an object, and by
            // Griddle_Clicker_Thumb, as a transform.
            var thumb = Obj("Thumb", paintSwitch, active: false);
            var errors = Obj("Errors", top);
            var errorsLine = Obj("ErrorsLine", top);
            var hints = Obj("Hints", bottom);
            // The order of these three buttons is the order used by the zip below, by hintsPos and
            // by textPos.
            var hintButtons = new[] { Btn("HintCell", hints, "game_txt_hint_cell"), Btn("HintLine", hints, "game_txt_hint_line"), Btn("HintBlock", hints, "game_txt_hint_block") };
            // Zip pairs the lists by index: HintCell gets fToltipOne, HintLine gets fToltipLine
            // and HintBlock gets fToltipBlock. Each call's target is found at Fill as the scene's
            // one Griddle_Button_Toltip.
            foreach (var (b, call) in hintButtons.Zip(new[] { "fToltipOne", "fToltipLine", "fToltipBlock" })) On(b, Do<Griddle_Button_Toltip>(call));
            // One TextMeshPro per hint button, in the same order. The array goes to
            // Griddle_Button_Menu as toltip2, and its transforms go to the mobile layout as text.
            var hintCounts = hintButtons.Select(b => Add<TextMeshPro>(Obj("Count", b))).ToArray();
            var bonus = Obj("Bonus", bottom);
            Label("Label", bonus, "game_txt_bonus");
            // The bar Image gets a blank sprite and is passed to Griddle_Bonus as BonusBar.
            var bonusBar = Add<Image>(Obj("BonusBar", bonus));
            bonusBar.sprite = Blank("BonusBar");
            // The zoom buttons carry no label. The plus and minus buttons get GUI_ButtonState and
            // Griddle_Scaler_Pointer later, and Left and Up become zoomer-desk buttons.
            var zoomPlus = Btn("ZoomPlus", canvas);
            var zoomMinus = Btn("ZoomMinus", canvas);
            var zoomLeft = Btn("ZoomerLeft", canvas);
            var zoomUp = Btn("ZoomerUp", canvas);
            var err = Add<Image>(Obj("ErrorFlash", canvas));
            err.sprite = Blank("ErrorFlash");
            // The hider is an Image without a sprite, handed only to Griddle_MobileGuiCostomize.
            var hider = Add<Image>(Obj("Hider", canvas));
            // A window with no title. Its text label is made when Griddle_PainGenerator is added
            // further down.
            var painWindow = Win("Pain", canvas);
            var cancel = Obj("CancelArea", canvas);
            // Pointer commands aimed at the cancel area land at (1250, 384). Its 2D collider is
            // what the pointer hits there.
            Add<ScreenPoint>(cancel, "at", new Vector2(1250, 384));
            Add<BoxCollider2D>(cancel);
            var pauseLock = Obj("PauseLock", canvas);

            // The windows of the level.
            var menu = Win("PauseMenu", canvas, "game_txt_pause");
            // The true is a constant argument passed on each click, so both pause buttons open the
            // menu.
            On(pause, M("ShowMenu", true));
            On(mobilePause, M("ShowMenu", true));
            // The two calls are stored in this order, SwitchPaintType and then fSwitchThumb,
            // because On appends them with AddRange.
            On(paintSwitch, M("SwitchPaintType"), Do<Griddle_Clicker_Thumb>("fSwitchThumb"));
            On(Btn("Resume", menu, "common_btn_resume"), M("ShowMenu", false)); On(Btn("Restart", menu, "common_btn_restart"), M("ShowRestartWindow", true));
            On(Btn("ToMap", menu, "common_btn_map"), M("ShowToMapWindow", true));
            // OkCancel and FailWindow get no buttons here. They only reach Griddle_Button_Menu as
            // fields.
            var okCancel = Win("OkCancel", canvas);
            var fail = Win("FailWindow", canvas);
            var toMap = Win("ToMapWindow", canvas, "game_dlg_to_map");
            On(Btn("Yes", toMap, "common_btn_yes"), M("ToMap")); On(Btn("No", toMap, "common_btn_no"), M("ShowToMapWindow", false));
            var toMapFreemium = Win("ToMapFreemiumWindow", canvas, "game_dlg_to_map");
            var restart = Win("RestartWindow", canvas, "game_dlg_restart");
            On(Btn("Yes", restart, "common_btn_yes"), M("Restart")); On(Btn("No", restart, "common_btn_no"), M("ShowRestartWindow", false));
            var buy = Win("BuyHintsWindow", canvas, "shop_txt_header");
            var buyText = Label("Text", buy);
            var buyButton = Btn("Buy", buy, "common_btn_buy");
            // Its target is the one GriddleBuyHint, which is added to the Hints object further
            // down.
            On(buyButton, Do<GriddleBuyHint>("fBuyHints"));
            var buyCancel = Btn("Cancel", buy, "common_btn_cancel");
            // Cancel makes two calls in order: it closes the buy window and then unpauses.
            On(buyCancel, M("ShowBuyHintsWindow", false), M("Pause", false));
            var noMoney = Win("NoMoneyWindow", canvas, "shop_dlg_no_money");
            // This call names its target directly, so On does not add it to the unresolved list
            // and Fill leaves it alone. Clicking runs SetActive(false) on the window object
            // itself.
            On(Btn("Ok", noMoney, "common_btn_ok"), Do(noMoney, "SetActive", false));
            // The shop window has no buttons. It is referenced by Griddle_Button_Menu and Cheats.
            var shop = Win("Shop", canvas, "shop_txt_header");
            // Starts inactive. It is shared by GriddleFinish and Griddle_Button_Menu, and its
            // click opens the finish window through ShowFinish.
            var continueButton = Btn("Continue", canvas, "common_btn_continue", active: false);
            On(continueButton, M("ShowFinish"));
            var finish = Win("FinishWindow", canvas);
            var finishHeader = Label("Header", finish);
            Label("MoneyLabel", finish, "game_txt_money"); Label("HintsLabel", finish, "game_txt_hints");
            Label("TimeLabel", finish, "game_txt_time"); Label("BestTimeLabel", finish, "game_txt_best_time");
            // The order of these six labels fixes the indexes used below: 0 total money, 1 level
            // money, 2 hints, 3 mistakes, 4 time and 5 best time.
            var finishTexts = new[] { "TotalMoney", "LevelMoney", "HintsUsed", "Mistakes", "Time", "BestTime" }.Select(n => Label(n, finish)).ToArray();
            var stars = Enumerable.Range(1, 3).Select(i => Add<Image>(Obj("Star" + i, finish))).ToArray();
            // The lit stars start inactive. They reach GriddleSaveLevel as starAnim, beside the
            // three always-active star Images.
            var starAnim = Enumerable.Range(1, 3).Select(i => Obj("StarLit" + i, finish, active: false)).ToArray();
            On(Btn("Next", finish, "common_btn_next"), M("NextLevel")); On(Btn("Map", finish, "common_btn_map"), M("FinishToMap"));
            On(Btn("Restart", finish, "common_btn_restart"), M("RestartOnly"));
            var trophies = Obj("Trophies", canvas);
            var trophyWindow = Win("TrophyWindow", trophies, "trophies_txt_new");
            // The trophy OK goes to the one Trophies_GUI, which is added to the Trophies object
            // below.
            On(Btn("Ok", trophyWindow, "common_btn_ok"), Do<Trophies_GUI>("NextTrophie"));

            // The board's controllers: gates first, GriddleLoader (which spawns the board in its Awake) last.
            var griddle = Obj("Griddle");
            // Show is red at half alpha and hide is the same red at zero alpha, so the flash only
            // fades between those two.
            Add<Griddle_Desc>(griddle, "money", money, "err", err, "show", new Color(1, 0, 0, 0.5f), "hide", new Color(1, 0, 0, 0), "time", 0.15f);
            Add<Griddle_Bonus>(griddle, "bonusObject", bonus, "BonusBar", bonusBar, "maxBonusNeed", 30, "minBonusNeed", 15,
                "bonusToNullTime", 0.5f, "bonusDecrementTime", 1f, "bonusMinValue", 0.1f, "starsAmount", 10);
            Add<GriddleCellController>(griddle, "pain", painWindow);
            Add<GriddleValidation>(griddle);
            // The array holds four nulls. Fill's list pass replaces each null with a blank sprite
            // named from the field and index, animSprite0 to animSprite3.
            Add<GriddleNumberAnimation>(griddle, "animSprite", new Sprite[4], "animTime", 0.3f,
                "fade", new Color(1, 1, 1, 0.35f), "normal", Color.white, "selected", new Color(1, 0.8f, 0.2f, 1));
            // The order is top then bottom. It matches showPanels, (0, 340) and (0, -340), and
            // hidePanels, where each panel sits 100 further out at 440 and -440.
            var panels = new[] { top.transform, bottom.transform };
            Add<GriddleAnimation>(griddle, "startAnimationTime", 1f, "finishAnimationTime", 1f, "animationTimeout", 0.5f,
                "finishColorAnimationTime", 1f, "finishImagesAnimationTime", 0.5f,
                "show", Color.white, "hide", new Color(1, 1, 1, 0), "showNumbers", Color.white, "hideNumbers", new Color(1, 1, 1, 0),
                "panels", panels, "showPanels", new[] { new Vector2(0, 340), new Vector2(0, -340) }, "hidePanels", new[] { new Vector2(0, 440), new Vector2(0, -440) });
            // The pause lock is an empty canvas object; this component receives it as
            // pauseLockButton.
            Add<GriddleAnimationStart>(griddle, "pauseLockButton", pauseLock);
            Add<GriddleAnimationFinish>(griddle);
            Add<Griddle_ScreenData>(griddle, "board", board.transform, "moveSensivity", new Vector2(6, 4),
                "minMoveStep", new Vector2(-3, -2), "maxMoveStep", new Vector2(3, 2), "maxScale", 2f, "scaleSensivity", 0.01f, "wheelSensivity", 1f);
            // The fields are named "proops" and "Continue" as spelled here. Set looks fields up by
            // exact name and throws MissingFieldException when none matches.
            Add<GriddleFinish>(griddle, "board", board.transform, "cells", cells.transform, "proops", propParents[3].transform,
                "Continue", continueButton, "decrementMusick", 0.5f);
            // GriddleTimer gets no values here; Fill fills whatever references it leaves unset.
            Add<GriddleTimer>(griddle);
            // Boards of 2 to 6 desks a side (10 to 30 cells): scale and centre by index sectors - 2.
            Add<GriddleSpawnBoard>(griddle, "descPrefab", descPrefab, "cellPrefab", cellPrefab,
                "descsParent", descs.transform, "cellsParent", cells.transform, "board", board.transform, "movedBoard", moved.transform,
                "descStep", new Vector2(Desk, -Desk), "cellStep", new Vector2(Step, -Step), "margin", new Vector2(-2 * Step, 2 * Step), "boardMargin", Gap,
                "scaleBoard", new[] { 1f, 0.8f, 0.62f, 0.5f, 0.42f },
                "centerBoard", new[] { new Vector2(0.6f, -0.6f), new Vector2(0.7f, -0.7f), new Vector2(0.8f, -0.8f), new Vector2(0.9f, -0.9f), new Vector2(1f, -1f) },
                "cellFinishPosition", Vector3.zero);
            // The clue steps include the 0.1 board gap, matching the gap C puts after every fifth
            // cell. Vertical clues step by -0.45 to the left and -0.5 down.
            Add<GriddleSpawnNumbers>(griddle, "parent", numbers.transform, "parentLeft", numbersLeft.transform, "parentUp", numbersUp.transform,
                "prefab", numberPrefab, "margin", new Vector2(-2 * Step, 2 * Step),
                "marginHor", new Vector2(0, 0.6f), "stepHor", new Vector2(Step, 0.45f), "stepBoardHor", Gap,
                "marginVert", new Vector2(-0.6f, 0), "stepVert", new Vector2(-0.45f, -Step), "stepBoardVert", -Gap);
            // One prop rule: which prefab, how many, where it anchors on the board (0 or 1 per
            // axis), its offset from there and the step between copies. Hide sets isHide.
            GriddleProop P(GameObject prefab, int count, float ax, float ay, float mx, float my, float sx = 0, float sy = 0, bool hide = false) =>
                new GriddleProop { prefab = prefab, count = count, anchor = new Vector2(ax, ay), margin = new Vector2(mx, my), step = new Vector2(sx, sy), isHide = hide };
            // Each parameter array is a Set argument for a same-named field. P's values are plain
            // data, so Fill only walks into them if their class comes from the game assembly.
            Add<GriddleSpawnProops>(griddle, "parents", propParents.Select(p => p.transform).ToArray(),
                "borderAngle", new[] { P(corner, 1, 0, 0, -0.3f, 0.3f), P(corner, 1, 1, 0, 0.3f, 0.3f), P(corner, 1, 0, 1, -0.3f, -0.3f), P(corner, 1, 1, 1, 0.3f, -0.3f) },
                "borderHorizontal", new[] { P(border, 0, 0, 0, Desk, 0.3f, Desk, 0), P(border, 0, 0, 1, Desk, -0.3f, Desk, 0) },
                "borderVertical", new[] { P(border, 0, 0, 0, -0.3f, -Desk, 0, -Desk), P(border, 0, 1, 0, 0.3f, -Desk, 0, -Desk) },
                "numberDesc", new[] { P(numberDesc, 1, 0, 0, -1.5f, 1.5f, 0, 0, true) },
                "numberDescLeft", new[] { P(numberDesc, 0, 0, 0, -1.5f, 0, 0, -Desk, true) },
                "numberDescUp", new[] { P(numberDesc, 0, 0, 0, 0, 1.5f, Desk, 0, true) },
                "proops", new[] { P(decor, 1, 0, 1, -1, -1), P(decor, 0, 1, 0, 2, 0) }, "rightProop", 1,
                "proopsHorizontal", new[] { P(decor, 0, 0, 1, Desk, -0.6f, Desk, 0) },
                "proopsVertical", new[] { P(decor, 0, 1, 0, 0.6f, -Desk, 0, -Desk) },
                "margin", new Vector2(-Desk / 2, Desk / 2));
            // Added last on the controller object. It is the component whose Awake spawns the
            // board, so everything added above it is already in place.
            Add<GriddleLoader>(griddle, "MainTeme", music);

            // What reads the spawned board.
            Add<CridllesScaleControl>(Obj("ScaleControl"), "gridlle", board.transform);
            var control = Obj("BoardControl");
            Add<Griddle_Mover>(control);
            // Each ButtonState call adds GUI_ButtonState to that zoom button, on its own Image and
            // Button, and returns it for Griddle_Scaler.
            Add<Griddle_Scaler>(control, "zoomPhus", ButtonState(zoomPlus), "zoomMinus", ButtonState(zoomMinus));
            // The two pointers differ only in sign, +0.2/+0.6 for plus and -0.2/-0.6 for minus.
            Add<Griddle_Scaler_Pointer>(zoomPlus, "speed", 0.2f, "speedMove", 0.6f);
            Add<Griddle_Scaler_Pointer>(zoomMinus, "speed", -0.2f, "speedMove", -0.6f);
            // The zoomer desk gets both desk transforms, which slide out and back as the existing
            // note above the desks describes.
            Add<Griddle_ZoomerNumberDesk>(control, "time", 0.3f, "left", deskLeft.transform, "up", deskUp.transform);
            // Added to the Borders object, the first of propParents.
            Add<Griddle_ZoomerNumberRenderer>(propParents[0]);
            // Each pair makes its own Point under MovedBoard and its own PointGui under the
            // button. The desk is chosen by type: LEFT gets DeskLeft and anything else gets
            // DeskUp.
            foreach (var (button, type) in new[] { (zoomLeft, ZoomerDesk.LEFT), (zoomUp, ZoomerDesk.UP) })
                Add<Griddle_ZoomerNumberButton>(button, "zoomerType", type, "point", Obj("Point", moved).transform, "pointGui", Obj("PointGui", button).transform,
                    "desk", (type == ZoomerDesk.LEFT ? deskLeft : deskUp).transform, "buttonImage", button.GetComponent<Image>(), "buttonButton", button.GetComponent<Button>());

            // The HUD's scripts.
            Add<Griddle_ShowMoney>(Obj("MoneyCounter", top), "money", moneyText); // after GriddleLoader: its Awake shows the level's money
            // The switch object carries the Button, Griddle_Clicker and Griddle_Clicker_Thumb, so
            // the switch's wired calls all target components on this one object.
            Add<Griddle_Clicker>(paintSwitch, "image", paintSwitch.GetComponent<Image>(), "button", paintSwitch.GetComponent<Button>(), "text", switchLabel.gameObject, "thumb", thumb);
            // The thumb's two places are 40 apart: (-20, 0) for ok and (20, 0) for cross.
            Add<Griddle_Clicker_Thumb>(paintSwitch, "thumb", thumb.transform, "ok", new Vector2(-20, 0), "cross", new Vector2(20, 0), "speed", 200f);
            // Fill turns the six null slots into child objects ErrorsSprites0 to ErrorsSprites5
            // under Errors, each with an Image added.
            Add<Griddle_Errors>(errors, "ErrorsSprites", new Image[6]);
            Add<Griddle_Button_Toltip>(hints, "toltip", marker, "toltipPos", hints.transform);
            // Three prices, as many as the hint buttons. Its buy button and texts come from the
            // buy window made above.
            Add<GriddleBuyHint>(hints, "hintPrices", new[] { 150, 300, 500 }, "noMoney", noMoney, "buyHint", buyButton, "hintText", buyText,
                "cancelButton", ButtonState(buyCancel));
            // The pain text is made here as a Label child of the pain window, with five keys
            // numbered 01 to 05.
            Add<Griddle_PainGenerator>(painWindow, "pain", Label("Text", painWindow),
                "keys", new[] { "game_txt_pain_01", "game_txt_pain_02", "game_txt_pain_03", "game_txt_pain_04", "game_txt_pain_05" });
            // The cancel image is added to the same object that holds the ScreenPoint and
            // collider, and gets a blank sprite.
            var cancelImage = Add<Image>(cancel);
            cancelImage.sprite = Blank("Cancel");
            // The tip text and its back are children of the cancel area, so they share its place.
            Add<Griddle_CancelPaint>(cancel, "cancel", cancelImage, "toltipText", Label("Tip", cancel), "toltipBack", Add<Image>(Obj("TipBack", cancel)),
                "bonusBar", bonus.transform, "bonusBarPos", new Vector2(0, 40));
            // The text positions are their buttons' positions moved 30 right and 20 up: -120 + 30
            // = -90, 0 + 30 = 30 and 120 + 30 = 150, each at y 20.
            Add<Griddle_MobileGuiCostomize>(canvas, "switcher", paintSwitch, "pcPause", pause, "mobilePause", mobilePause, "errors", errors, "errorsLine", errorsLine,
                "hints", hintButtons.Select(b => b.transform).ToArray(), "hintsPos", new[] { new Vector2(-120, 0), new Vector2(0, 0), new Vector2(120, 0) },
                "text", hintCounts.Select(t => t.transform).ToArray(), "textPos", new[] { new Vector2(-90, 20), new Vector2(30, 20), new Vector2(150, 20) },
                "hider", hider);
            Add<Trophies_GUI>(trophies, "trophiesWindow", trophyWindow);
            // This module is not added to labels, so the scene's LocalizationController never
            // receives it. It lives only in GriddleSaveLevel's LM field.
            var lm = new LocalizationModule();
            Set(lm, "key", "game_txt_tutorial_finish");
            // Index 3 is the Mistakes text. The hidden TextMeshProUGUI under the finish window is
            // its second target.
            Set(lm, "localizableText", finishTexts[3]);
            Set(lm, "localizableTextMeshPro", Add<TextMeshProUGUI>(Obj("MistakesMesh", finish, active: false)));
            // The finish texts are handed over by index, in the order they were made.
            Add<GriddleSaveLevel>(finish, "StarSprite", stars, "StarTime", 0.4f, "LM", lm,
                "AllMoney", finishTexts[0], "Money", finishTexts[1], "Hints", finishTexts[2], "Mistakes", finishTexts[3], "Time", finishTexts[4], "BestTime", finishTexts[5],
                "starAnim", starAnim, "trophieWindow", trophyWindow);
            // The header's component sits on the header's own object and points back to its Text.
            Add<Griddle_FinishText>(finishHeader.gameObject, "text", finishHeader);
            // endPos is the money text's transform, and toltip2 is the array of hint count texts.
            // The single canvas is passed as a one-element array.
            Add<Griddle_Button_Menu>(Obj("LevelMenu"), "MenuPause", menu, "OkCancel", okCancel, "failWindow", fail, "toMapWindow", toMap,
                "toMapFreemiumWindow", toMapFreemium, "restartWindow", restart, "buyHintsWindow", buy, "canvases", new[] { canvas },
                "Continue", continueButton, "Finish", finish, "Shop", shop, "endPos", moneyText.transform, "toltip2", hintCounts);

            // Runs before EndScene, so its Do<Tutorial_Controller> calls are resolved in the same
            // Fill. Both Gameplay and Tutorial get the tutorial objects.
            Tutorial(canvas, cells, hints, buy, moneyText.gameObject);

            // LevelSelect has no parent and starts inactive. The CheatPanel starts inactive under
            // the canvas.
            Add<Cheats>(Obj("Cheats"), "cam", cam.transform, "Shop", shop, "selectLevel", Obj("LevelSelect", null, active: false),
                "cheat", Obj("CheatPanel", canvas, active: false), "activeScene", scene);
            // Fills the references and wires the labels made since the last EndScene, including
            // everything Tutorial added.
            EndScene();
        }

        // ---------- the tutorials ----------

        static void Tutorial(GameObject canvas, GameObject cells, GameObject hints, GameObject shop, GameObject money)
        {
            // The tutorial UI starts inactive. Its OK and Close buttons both call the one
            // Tutorial_Controller.
            var ui = Obj("TutorialUI", canvas, active: false);
            var text = Label("Text", ui);
            var ok = Btn("Ok", ui, "common_btn_ok");
            // The OK button is also handed to Tutorial_Data as ok.
            On(ok, Do<Tutorial_Controller>("fNextSlide"));
            On(Btn("Close", ui, "common_btn_close"), Do<Tutorial_Controller>("fShowCloseWindow"));
            // The skip window's Yes starts the tutorial and its No closes it.
            var skiper = Win("TutorialSkiper", canvas, "tutorial_txt_start");
            On(Btn("Yes", skiper, "common_btn_yes"), Do<Tutorial_Controller>("fTutorialStart"));
            On(Btn("No", skiper, "common_btn_no"), Do<Tutorial_Controller>("fTutorialClose"));
            // Its No calls fHideCloseWindow, the counterpart of the fShowCloseWindow that the
            // Close button calls.
            var close = Win("TutorialCloseWindow", canvas, "tutorial_dlg_close");
            On(Btn("Yes", close, "common_btn_yes"), Do<Tutorial_Controller>("fTutorialClose"));
            On(Btn("No", close, "common_btn_no"), Do<Tutorial_Controller>("fHideCloseWindow"));
            // Slide's off digits index this array, so these names must stay in this order.
            var hiders = new[] { "HiderHints", "HiderMoney", "HiderBonus", "HiderMenu" }.Select(n => Obj(n, canvas, active: false)).ToArray();
            var pageOfHints = Obj("TutorialPageOfHints", canvas, active: false);
            Label("Cell", pageOfHints, "game_txt_hint_cell"); Label("Line", pageOfHints, "game_txt_hint_line"); Label("Block", pageOfHints, "game_txt_hint_block");
            // Made under Cells, so the tutorial's world sprites move and scale with the board.
            var sprites = Obj("TutorialSprites", cells, active: false);
            // Two world arrows, each with a blank "Arrow" sprite. Their places come from the
            // slides' Points in board coordinates.
            var arrows = Enumerable.Range(0, 2).Select(i => SR("Arrow" + i, sprites, sprite: "Arrow").transform).ToArray();
            var hand = SR("Hand", sprites, sprite: "Hand");
            var mouse = SR("Mouse", sprites, sprite: "Mouse");
            // Both mouse renderers use a blank "Mouse" sprite. Only the first is passed as
            // mouseRender.
            var mouse2 = SR("Mouse2", sprites, sprite: "Mouse");
            var spritesUI = Obj("TutorialSpritesUI", canvas, active: false);
            // Two canvas arrows. Each pulses between 0.9 and 1.1 in scale and between 0.6 and full
            // alpha.
            var arrowsUI = Enumerable.Range(0, 2).Select(i =>
            {
                var a = Obj("ArrowUI" + i, spritesUI);
                var image = Add<Image>(a);
                image.sprite = Blank("Arrow");
                Add<TutorialAnimatedArrow>(a, "thisTransform", a.transform, "minScale", Vector3.one * 0.9f, "maxScale", Vector3.one * 1.1f, "speedScale", 0.5f,
                    "sprite", image, "minAlpha", new Color(1, 1, 1, 0.6f), "maxAlpha", Color.white, "speedAlpha", 1f);
                return a.transform;
            }).ToArray();

            // All tutorial components share one object, so Tutorial_Controller is found through
            // Do<T> just as the others are.
            var tutorial = Obj("Tutorial");
            Add<Tutorial_Data>(tutorial, "arrows", arrows, "arrowsUI", arrowsUI, "text", text, "hiders", hiders, "tutorialUI", ui,
                "tutorialSprites", sprites, "tutorialSpritesUI", spritesUI, "tutorialSkiper", skiper, "ok", ok,
                "hand", hand.transform, "mouse", mouse.transform, "mouse2", mouse2.transform, "mouseRender", mouse, "mouseSprites", new Sprite[2], "shop", shop);
            Add<Tutorial_Animations>(tutorial);
            Add<Tutorial_Controller>(tutorial, "closeWindow", close);
            // PremSlides returns its stored array and gives out the slide that Start inserts as
            // newTS.
            Add<Tutorial_Prem_Level0>(tutorial, "TS", PremSlides(out var newSlide), "newTS", newSlide);
            Add<Tutorial_Free_Level0>(tutorial, "TS", FreeSlides());
            // Level 1 also gets the page of hints, the text's transform and the canvas's Canvas
            // component.
            Add<Tutorial_Free_Level1>(tutorial, "TS", Level1Slides(), "tutorialPageOfHints", pageOfHints,
                "textField", text.transform, "tutorCanvas", canvas.GetComponent<Canvas>());
            // Three slides that all show OK and let the player paint and cross every cell.
            Add<Tutorial_Free_Level6>(tutorial, "TS", new[]
            {
                Slide("tutorial_txt_level6_01", true, "*,*", "*,*"), Slide("tutorial_txt_level6_02", true, "*,*", "*,*"), Slide("tutorial_txt_level6_03", true, "*,*", "*,*"),
            });
        }

        /// <summary>
        /// A slide: its text, whether it shows OK, the cells (of the first 10x10 level) it lets the player
        /// paint, cross or only touch ("x,y" parts with "a-b" ranges or "*", split by ';'), its arrows, and
        /// the hiders it takes off (their indexes: 0 hints, 1 money, 2 bonus, 3 menu).
        /// </summary>
        static Tutorial_Settings Slide(string key, bool ok, string paint = "", string cross = "", string touch = "", Arrow[] arrows = null, string off = "")
        {
            // A null arrows value becomes an empty array, so A is never null.
            var s = new Tutorial_Settings { textKey = key, okButton = ok, A = arrows ?? new Arrow[0] };
            // Mark writes into the three availability arrays that the settings object already
            // holds, at indexes up to 99.
            Mark(s.OkAvaliable, paint);
            Mark(s.CrossAvaliable, cross);
            Mark(s.Avaliable, touch);
            // Each character is turned into an index by subtracting '0'. For example, "0123" takes
            // off all four hiders and "1" only the money hider.
            foreach (char c in off) s.offHider[c - '0'] = true;
            return s;
        }

        /// <summary>
        /// The cells are indexed column first: x × 10 + y. For example, "6,0;6,2-9" marks 60 and 62
        /// to 69, "*,*" marks all 100, and an empty spec marks nothing.
        /// </summary>
        static void Mark(bool[] cells, string spec)
        {
            // RemoveEmptyEntries lets the spec be empty, or end with ';', without producing an
            // empty part.
            foreach (var part in spec.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var xy = part.Split(',');
                // Both halves are ranges, so one part can mark a whole rectangle. For example,
                // "1-9,7" marks column 1 to 9 of row 7.
                var (x0, x1) = Span(xy[0]);
                var (y0, y1) = Span(xy[1]);
                for (int x = x0; x <= x1; x++)
                    for (int y = y0; y <= y1; y++) cells[y + x * 10] = true;
            }
        }

        /// <summary>
        /// "*" gives (0, 9). "3" splits to one piece, so both ends are 3. "2-4" gives (2, 4).
        /// </summary>
        static (int, int) Span(string s)
        {
            if (s == "*") return (0, 9);
            var ab = s.Split('-');
            return (int.Parse(ab[0]), int.Parse(ab[ab.Length - 1]));
        }

        /// <summary>
        /// Each arrow is either a world arrow or a UI arrow. The other list is left empty rather
        /// than null.
        /// </summary>
        static Arrow Points(params Vector3[] p) => new Arrow { arrowPoints = p, arrowUIPoints = new Vector2[0] };
        static Arrow UIPoints(params Vector2[] p) => new Arrow { arrowPoints = new Vector3[0], arrowUIPoints = p };
        /// <summary>
        /// Cells are 0.5 apart, so 0.6 up puts an arrow just over one cell above the cell it points
        /// at.
        /// </summary>
        static readonly Vector3 Above = new Vector3(0, 0.6f, 0);

        /// <summary>
        /// The PC flow of the first level, one slide a page (prem0_01..21). Tutorial_Prem_Level0.Start moves
        /// TS[9..18] one place on and puts newTS at 9, so the array holds the slides in that stored order.
        /// </summary>
        static Tutorial_Settings[] PremSlides(out Tutorial_Settings newSlide)
        {
            // Two-digit numbering: K(1) is "tutorial_txt_prem0_01" and K(21) is
            // "tutorial_txt_prem0_21".
            string K(int n) => "tutorial_txt_prem0_" + n.ToString("00");
            const string all = "*,*";
            var s = new[]
            {
                Slide(K(1), true),
                Slide(K(2), true),
                Slide(K(3), true, arrows: new[] { Points(C(5, -2) + Above, C(5, -2)), Points(C(-2, 7) + Vector3.left * 0.6f, C(-2, 7)) }),
                Slide(K(4), true, arrows: new[] { Points(C(5, -2)) }),
                Slide(K(5), false, "5,*;6,0-1;6,3-9", arrows: new[] { Points(C(6, 2) + Above) }),
                Slide(K(6), true, arrows: new[] { Points(C(6, 2) + Above) }),
                Slide(K(7), false, "1-9,7", arrows: new[] { Points(C(1, 7) + Above) }),
                Slide(K(8), false, cross: "6,2", arrows: new[] { Points(C(6, 2) + Above) }),
                Slide(K(9), false, cross: "8,4", arrows: new[] { Points(C(8, 4) + Above) }),
                Slide(K(10), true, arrows: new[] { Points(C(7, 0), C(7, 4), C(7, 4) + Vector3.right), Points(C(8, 2)) }),
                Slide(K(11), false, touch: "7,0-4", arrows: new[] { Points(C(7, 0) + Above) }),
                Slide(K(12), false, "3,8", arrows: new[] { Points(C(3, 8) + Above) }),
                Slide(K(13), true, arrows: new[] { UIPoints(new Vector2(-300, 330)) }, off: "1"),
                Slide(K(14), false, "2-4,6;7,6", arrows: new[] { Points(C(2, 6) + Above) }),
                Slide(K(15), false, "4,8"),
                Slide(K(16), true),
                Slide(K(17), false, cross: "0-4,0;7-9,0", arrows: new[] { Points(C(0, 0) + Above) }),
                Slide(K(18), false, arrows: new[] { Points(C(0, -1), C(0, -1.5f)), Points(C(9, -1), C(9, -1.5f)) }),
                Slide(K(19), true, all, all),
                Slide(K(20), true, all, all),
                Slide(K(21), true, all, all),
            };
            // s[9] is the tenth slide, K(10).
            newSlide = s[9];
            // Stored order: slides 0-8, 10-19, a place Start overwrites, then 20.
            return s.Take(9).Concat(s.Skip(10).Take(10)).Concat(new[] { s[19], s[20] }).ToArray();
        }

        /// <summary>The mobile flow of the first level (free0_01..23), one slide a page.</summary>
        static Tutorial_Settings[] FreeSlides()
        {
            string K(int n) => "tutorial_txt_free0_" + n.ToString("00");
            const string all = "*,*";
            // Twenty-three slides in page order, with no reordering, unlike the PC flow.
            return new[]
            {
                Slide(K(1), true),
                Slide(K(2), true),
                Slide(K(3), true, arrows: new[] { Points(C(5, -2) + Above, C(5, -2)), Points(C(-2, 7) + Vector3.left * 0.6f, C(-2, 7)) }),
                Slide(K(4), true, arrows: new[] { Points(C(5, -2)) }),
                Slide(K(5), true, arrows: new[] { Points(C(5, 0) + Above, C(5, 0), C(5, 9), C(5, 9) + Vector3.right) }),
                Slide(K(6), false, "5,*", arrows: new[] { Points(C(5, 0) + Above) }),
                Slide(K(7), true, arrows: new[] { Points(C(6, -2)) }),
                Slide(K(8), false, "6,0-1", arrows: new[] { Points(C(6, 0) + Above) }),
                Slide(K(9), true, arrows: new[] { Points(C(6, 2) + Above) }),
                Slide(K(10), false, "6,2", "6,2", arrows: new[] { Points(C(6, 2) + Above) }),
                Slide(K(11), false, "6,3-9", arrows: new[] { Points(C(6, 3) + Above) }),
                Slide(K(12), true, arrows: new[] { Points(C(7, 2) + Above) }),
                Slide(K(13), false, touch: "7,2-6", arrows: new[] { Points(C(7, 2) + Above) }),
                Slide(K(14), false, "1,7", arrows: new[] { Points(C(1, 7) + Above) }),
                Slide(K(15), true, arrows: new[] { UIPoints(new Vector2(-300, 330)) }, off: "1"),
                Slide(K(16), false, "1-4,7;7-8,7", arrows: new[] { Points(C(2, 7) + Above) }),
                Slide(K(17), false, "2-4,6;7,6;3-4,8", arrows: new[] { Points(C(3, 6) + Above) }),
                Slide(K(18), true),
                Slide(K(19), false, "0-4,0;7-9,0", "0-4,0;7-9,0", arrows: new[] { Points(C(0, 0) + Above) }),
                Slide(K(20), false, arrows: new[] { Points(C(0, -1), C(0, -1.5f)), Points(C(9, -1), C(9, -1.5f)) }),
                Slide(K(21), true),
                Slide(K(22), true, all, all),
                Slide(K(23), true, all, all),
            };
        }

        /// <summary>The hints flow of the second level (level1_01..11), one slide a page.</summary>
        static Tutorial_Settings[] Level1Slides()
        {
            // Keys run from level1_01 to level1_11.
            string K(int n) => "tutorial_txt_level1_" + n.ToString("00");
            const string all = "*,*";
            // From the third slide on, every slide takes off hider 0, hints. The last two also
            // take off money, bonus and menu, and let the player paint and cross every cell.
            return new[]
            {
                Slide(K(1), true, arrows: new[] { UIPoints(new Vector2(0, -250)) }),
                Slide(K(2), false, "6,0;6,2-9;2-5,3;7,3", arrows: new[] { Points(C(6, -2)), Points(C(-2, 3)) }),
                Slide(K(3), true, off: "0"),
                Slide(K(4), false, arrows: new[] { UIPoints(new Vector2(-120, -250)) }, off: "0"),
                Slide(K(5), true, off: "0"),
                Slide(K(6), true, arrows: new[] { UIPoints(new Vector2(-120, -250), new Vector2(120, -250)) }, off: "0"),
                Slide(K(7), false, arrows: new[] { UIPoints(new Vector2(-120, -250)) }, off: "0"),
                Slide(K(8), true, off: "0"),
                Slide(K(9), true, off: "0"),
                Slide(K(10), true, all, all, off: "0123"),
                Slide(K(11), true, all, all, off: "0123"),
            };
        }

        // ---------- the cells board (--board cells) ----------

        static void CellsBoard()
        {
            // The board's pieces are prefabs here. GameplayController receives the prefabs and the
            // grid object rather than an already spawned board.
            MainCamera();
            var canvas = UiCanvas("Canvas");
            var grid = Obj("Grid");
            // The grid's origin, left of and above the centre, where GameplayController receives
            // it as GridMainObject.
            grid.transform.localPosition = new Vector3(-2.2f, 2.4f, 0);

            // As with the Griddle cell, the ScreenPoint sits at the screen centre for pointer
            // commands.
            var cellPrefab = Prefab("Cell");
            Add<ScreenPoint>(cellPrefab, "at", ScreenCentre);
            Add<SpriteRenderer>(cellPrefab).sprite = Blank("CellBack");
            // The number child starts inactive. Its TextMeshPro is the cell's numberText.
            var cellNumber = Obj("Number", cellPrefab, active: false);
            Add<Cell>(cellPrefab, "collider", Add<BoxCollider2D>(cellPrefab), "squareObject", Piece(cellPrefab, "Square"), "crossObject", Piece(cellPrefab, "Cross"),
                "selectShadowObject", Piece(cellPrefab, "SelectShadow"), "mouseEnterShadowObject", Piece(cellPrefab, "MouseEnterShadow"),
                "numberText", Add<TextMeshPro>(cellNumber), "colorImage", Add<SpriteRenderer>(Obj("Colour", cellPrefab, active: false)),
                "glassEffectObject", Piece(cellPrefab, "Glass"));
            // Its RectTransform is set to 0.45 by 0.45, the same as CellSize below.
            var numberPrefab = Prefab("Number");
            ((RectTransform)numberPrefab.transform).sizeDelta = new Vector2(0.45f, 0.45f);
            // The number prefab's text is a TextMeshProUGUI on a child, with a hidden Strike piece
            // beside it.
            Add<Number>(numberPrefab, "numberText", Add<TextMeshProUGUI>(Obj("Text", numberPrefab)), "strikeObject", Piece(numberPrefab, "Strike"));
            // Marker prefab for the Hint component, with a speed of 0.3.
            var marker = Prefab("HintObject");
            Add<SpriteRenderer>(marker).sprite = Blank("HintMarker");
            Add<HintObject>(marker, "speed", 0.3f);

            // The finish window and the trophies window both hang under this object, which also
            // carries the Finish component.
            var finishObject = Obj("Finish");
            var window = Win("FinishWindow", finishObject);
            Label("HintsLabel", window, "game_txt_hints"); Label("TimeLabel", window, "game_txt_time"); Label("BestTimeLabel", window, "game_txt_best_time");
            // All three buttons call the one Finish component, which is added just below.
            On(Btn("Next", window, "common_btn_next"), Do<Finish>("NextLevel")); On(Btn("Replay", window, "common_btn_replay"), Do<Finish>("Replay"));
            On(Btn("Map", window, "common_btn_map"), Do<Finish>("ToMap"));
            // starsObjects is passed as a List. Set only converts arrays, so the field receives
            // this list as it is.
            var finish = Add<Finish>(finishObject, "mainWindow", window, "finishLevelText", Add<TextMeshProUGUI>(Obj("Header", window)),
                "hintsUseCountText", Label("HintsUsed", window), "playTimeText", Label("Time", window), "bestTimeText", Label("BestTime", window),
                "starsObjects", Enumerable.Range(1, 3).Select(i => Obj("Star" + i, window, active: false)).ToList(),
                "trophiesWindow", Win("TrophiesWindow", finishObject));

            // Cell size 0.45 plus border 0.05 gives 0.5 from one cell to the next.
            Add<GameplayController>(Obj("Gameplay"), "cellPrefab", cellPrefab, "numberPrefab", numberPrefab, "finishWindow", finish,
                "GridMainObject", grid, "CellSize", new Vector2(0.45f, 0.45f), "BorderSize", new Vector2(0.05f, 0.05f));

            var hintButton = Btn("HintButton", canvas, "game_txt_hint_cell");
            On(hintButton, Do<Hint>("Use"));
            var front = Add<Image>(Obj("Cooldown", hintButton, active: false));
            front.sprite = Blank("Cooldown");
            // The hint component goes on the hint button itself. The cooldown Image starts
            // inactive under the button.
            var hint = Add<Hint>(hintButton, "cooldownTime", 5f, "front", front, "hintObjectPrefab", marker,
                "hintObjectParent", Obj("HintObjects"), "creatPosition", new Vector3(6, -4, 0));
            // Disabled right after it is set up. Fill still fills it, because GetComponents
            // includes disabled components.
            hint.enabled = false;

            // A plain object rather than a Win, so the pause menu object starts active.
            var pause = Obj("PauseMenu", canvas);
            // A local helper: every pause call targets the scene's one PauseMenuController.
            Call P(string method, object arg = null) => Do<PauseMenuController>(method, arg);
            On(Btn("Restart", pause, "common_btn_restart"), P("EnableRestartWindow", true)); On(Btn("ToMap", pause, "common_btn_map"), P("EnableToMapWindow", true));
            var restart = Win("RestartWindow", canvas, "game_dlg_restart");
            On(Btn("Yes", restart, "common_btn_yes"), P("Restart")); On(Btn("No", restart, "common_btn_no"), P("EnableRestartWindow", false));
            var toMap = Win("ToMapWindow", canvas, "game_dlg_to_map");
            On(Btn("Yes", toMap, "common_btn_yes"), P("ToMap")); On(Btn("No", toMap, "common_btn_no"), P("EnableToMapWindow", false));
            // Added after its buttons were wired. The calls are only resolved at Fill, so this
            // order is fine.
            Add<PauseMenuController>(pause, "restartWindow", restart, "toMapWindow", toMap);

            // A scene object here, not a prefab as in the Griddle board.
            var music = Obj("Audio_GriddleMusick");
            Add<Audio_GriddleMusick>(music, "Clips", Clips("level_music_", 3, 90f), "MainTeme", Add<AudioSource>(music));
            EndScene();
        }

        /// <summary>A hidden part with a blank sprite of its name.</summary>
        static GameObject Piece(GameObject parent, string name) => SR(name, parent, active: false, sprite: name).gameObject;

        // ---------- the mini game and the recipes room ----------

        static readonly Color[] RecipeColours =
        {
            new Color(0.6f, 0.1f, 0.3f), new Color(0.1f, 0.4f, 0.7f), new Color(0.4f, 0.3f, 0.1f), new Color(0.8f, 0.6f, 0.1f), new Color(0.5f, 0.1f, 0.6f),
        };

        /// <summary>
        /// Six card prefabs feed MiniGame_Controller. The pause, rules and trophy windows share one
        /// canvas, and everything is resolved in EndScene.
        /// </summary>
        static void MiniGame()
        {
            MainCamera();
            var canvas = UiCanvas("Canvas");

            // Card i gets Number i, a blank sprite named "Card_" plus i, and a 3D BoxCollider as
            // Click.
            var cards = Enumerable.Range(0, 6).Select(i =>
            {
                var card = Prefab("Card_" + i);
                Add<SpriteRenderer>(card).sprite = Blank("Card_" + i);
                Add<ScreenPoint>(card, "at", ScreenCentre);
                Add<MiniGame_Card>(card, "Number", i, "Speed", 360f, "Click", Add<BoxCollider>(card));
                return card;
            }).ToArray();

            // The recipe name label goes to ReceiptAnim and MiniGame_Controller. It is switched
            // off only after both have it.
            var recipeText = Label("ReceiptName", canvas);
            // The OK button starts inactive, and its click calls MiniGame_Controller.Finish.
            var ok = Btn("ReceiptOk", canvas, "common_btn_ok", active: false);
            On(ok, Do<MiniGame_Controller>("Finish"));
            // A scene object with no parent that starts inactive. MiniGame_Controller receives it
            // as receiptPrefab.
            var receipt = Obj("Receipt", null, active: false);
            Add<SpriteRenderer>(receipt);
            var frames = SR("Frames", receipt);
            // Five recipes of four frames each, with blank sprites named from Recipe1_Frame1 to
            // Recipe5_Frame4.
            Add<ReceiptGenerator>(receipt, "timeDelay", 0.3f, "target", frames, "receipts", Enumerable.Range(1, 5).Select(r =>
                new ReceiptGenerator.ReceiptFrames { frames = Enumerable.Range(1, 4).Select(f => Blank("Recipe" + r + "_Frame" + f)).ToArray() }).ToArray());
            // One blank sprite per recipe, Recipe1 to Recipe5. The same names are reused as page
            // sprites in the receipts room.
            Add<ReceiptAnim>(receipt, "targetPos", new Vector3(0, 0, -1), "targetScale", Vector3.one * 2, "time", 1f,
                "sprites", Enumerable.Range(1, 5).Select(r => Blank("Recipe" + r)).ToArray(), "buttonOk", ok, "receiptText", recipeText);
            // SetActive acts on the label's object, so the Text component stays in place for the
            // scripts that hold it.
            recipeText.gameObject.SetActive(false);

            // A local helper: these calls target the scene's one MiniGame_MenuPause.
            Call P(string method, object arg = null) => Do<MiniGame_MenuPause>(method, arg);
            On(Btn("PauseButton", canvas, "common_btn_menu"), P("ShowMenu", true));
            // The help button calls MiniGame_Controller rather than the pause menu, and is also
            // passed to it as buttonHelp.
            var help = Btn("HelpButton", canvas, "common_btn_rules");
            On(help, Do<MiniGame_Controller>("EnableRulesWindow", true));
            // Each menu button opens its own window through a call with true. The window's No or
            // Ok button calls the same method with false.
            var menu = Win("PauseMenu", canvas, "game_txt_pause");
            On(Btn("Resume", menu, "common_btn_resume"), P("ShowMenu", false)); On(Btn("Replay", menu, "common_btn_replay"), P("ShowReplay", true));
            On(Btn("Rules", menu, "common_btn_rules"), P("ShowRules", true)); On(Btn("ToMap", menu, "common_btn_map"), P("ShowToMap", true));
            var replay = Win("ReplayWindow", canvas, "game_dlg_restart");
            On(Btn("Yes", replay, "common_btn_yes"), P("Replay")); On(Btn("No", replay, "common_btn_no"), P("ShowReplay", false));
            var toMap = Win("ToMapWindow", canvas, "game_dlg_to_map");
            On(Btn("Yes", toMap, "common_btn_yes"), P("ToMap")); On(Btn("No", toMap, "common_btn_no"), P("ShowToMap", false));
            var rules = Win("RulesWindow", canvas, "minigame_txt_header");
            var rulesText = Label("Text", rules);
            On(Btn("Ok", rules, "common_btn_ok"), P("ShowRules", false));
            // The trophy window gets its own Trophies_GUI on the Trophies object.
            var trophies = Obj("Trophies", canvas);
            var trophyWindow = Win("TrophyWindow", trophies, "trophies_txt_new");
            // Closing a trophy's window goes on with the finish: the next trophy, or the map.
            On(Btn("Ok", trophyWindow, "common_btn_ok"), Do<MiniGame_Controller>("Finish"));
            Add<Trophies_GUI>(trophies, "trophiesWindow", trophyWindow);

            // Two pause components share this object and the same replay and to-map windows.
            var pauseControl = Obj("MiniGameMenu", canvas);
            // The recipe colours give five entries, one per recipe.
            Add<MiniGame_MenuPause>(pauseControl, "menu", menu, "replay", replay, "toMap", toMap, "rules", rules, "rulesText", rulesText,
                "receiptText", Label("Recipe", canvas), "receiptTextColor", RecipeColours, "defaultTextKey", "minigame_txt_rules");
            // Given the same replay and to-map windows as MiniGame_MenuPause, as its restartWindow
            // and toMapWindow.
            Add<PauseMenuMiniGameController>(pauseControl, "restartWindow", replay, "toMapWindow", toMap);

            // The controller gets all six card prefabs as one array, along with the OK button,
            // recipe text, receipt object, help button and rules window made above.
            Add<MiniGame_Controller>(Obj("Cards"), "CardPrefab", cards, "cardPerLine", 4, "cardPerColum", 3,
                "startPos", new Vector2(-3, 2), "step", new Vector2(2, -2), "finishTime", 1f,
                "buttonOk", ok, "receiptText", recipeText.gameObject, "receiptPrefab", receipt, "buttonHelp", help, "rulesWindow", rules);
            // Both Finish calls, from the recipe OK and the trophy OK, resolve here to the same
            // MiniGame_Controller.
            EndScene();
        }

        /// <summary>
        /// Five recipe pages and five pagination dots feed one Receipts component. Its Previous,
        /// Next and Back buttons all call it.
        /// </summary>
        static void ReceiptsRoom()
        {
            MainCamera();
            var canvas = UiCanvas("Canvas");
            Label("Title", canvas, "receipts_txt_header");
            // The pages start inactive, each an Image with a blank sprite named Recipe1 to
            // Recipe5.
            var pages = Enumerable.Range(1, 5).Select(i =>
            {
                var page = Obj("Page_" + i, canvas, active: false);
                Add<Image>(page).sprite = Blank("Recipe" + i);
                return page;
            }).ToArray();
            // Each dot's Pagin points at the dot's own object, transform and Image, and the array
            // of Pagin components is returned.
            var dots = Enumerable.Range(1, 5).Select(i =>
            {
                var dot = Obj("Dot_" + i, canvas);
                Add<Pagin>(dot, "obj", dot, "rect", dot.transform, "img", Add<Image>(dot));
                return dot.GetComponent<Pagin>();
            }).ToArray();
            // The Receipts component and the Swipe component share this object.
            var room = Obj("Receipts", canvas);
            var previous = Btn("Previous", canvas, "common_btn_previous");
            var next = Btn("Next", canvas, "common_btn_next");
            On(previous, Do<Receipts>("PreviousPage"));
            On(next, Do<Receipts>("NextPage"));
            // The dot layout begins at (0, -300) with size 30 and length 300. Blank DotOn and
            // DotOff sprites stand for the two states.
            Add<Receipts>(room, "btnPrevious", ButtonState(previous), "btnNext", ButtonState(next),
                "receipPages", pages, "receiptText", Label("Caption", canvas), "receiptTextColor", RecipeColours,
                "paginations", dots, "paginationsStart", new Vector2(0, -300), "paginationsSize", 30f, "paginationsLength", 300f,
                "paginationsOn", Blank("DotOn"), "paginationsOff", Blank("DotOff"));
            Add<Swipe>(room);
            // Called before EndScene, so what it makes is in the same fill.
            MenuScenes.ScreenPoints();
            // Back is wired after Receipts is added, which does not matter because the call's
            // target is only found at Fill.
            On(Btn("Back", canvas, "common_btn_back"), Do<Receipts>("Menu"));
            EndScene();
        }

        // ---------- the board as text ----------

        /// <summary>The level board on screen: a character a cell ('#' painted, 'x' crossed, '.' empty), each row's clues after it and each column's clues below, '*' after a finished clue.</summary>
        public static string Board()
        {
            // Chooses its source at run time: the cells board when GameplayController has an
            // instance with cells, otherwise the Griddle board.
            var sb = new StringBuilder();
            // The cells board branch reads only the controller and the Line components on live
            // objects.
            var controller = GameplayController.Instance;
            if (controller != null && controller.Cells != null)
            {
                // Lines are collected once. Clues picks the first line of a given type and index.
                var lines = Engine.Live.Select(g => g.GetComponent<Line>()).Where(l => l != null).ToList();
                // A missing line gives an empty string. When a line is done, every one of its
                // numbers gets a '*', for example "3* 1*".
                string Clues(LineType type, int index)
                {
                    var line = lines.FirstOrDefault(l => l.Type == type && l.Index == index);
                    return line == null ? "" : string.Join(" ", line.Numbers.Select(n => n.CurrentValue + (line.IsDone ? "*" : "")));
                }
                // The header gives columns first, for example "board 10x10".
                sb.Append("board " + controller.ColomnsCount + "x" + controller.RowsCount + "\n");
                for (int r = 0; r < controller.RowsCount; r++)
                {
                    for (int c = 0; c < controller.ColomnsCount; c++)
                    {
                        // Cells is read row first, as Cells[r][c].
                        var t = controller.Cells[r][c].CurrentType;
                        sb.Append(t == DrawingType.Paint ? '#' : t == DrawingType.Cross ? 'x' : '.');
                    }
                    sb.Append("  " + Clues(LineType.Line, r) + "\n");
                }
                // Column clues come after every row, one line per column such as "col 0: 2 1".
                for (int c = 0; c < controller.ColomnsCount; c++) sb.Append("col " + c + ": " + Clues(LineType.Column, c) + "\n");
                return sb.ToString();
            }

            // The Griddle branch reads the shared gate and the first GriddleNumberAnimation found
            // among live objects.
            var g = Griddle.gate;
            var gna = Engine.Live.Select(o => o.GetComponent<GriddleNumberAnimation>()).FirstOrDefault(n => n != null);
            // Returns an empty string when the board is not spawned yet or the clue animation has
            // no texts, so callers get "" rather than an exception.
            if (g.cellsScript == null || g.cellsScript.Length == 0 || g.cellsScript[0, 0] == null || gna == null || gna.numberText == null) return "";
            // Side 0 holds the column clues and side 1 the row clues. A null text slot is skipped,
            // and a number gets '*' when its animation image is enabled.
            string GClues(int side, int index)
            {
                var texts = gna.numberText[side][index];
                var parts = new List<string>();
                for (int k = 0; k < texts.Length; k++)
                    if (texts[k] != null) parts.Add(texts[k].text + (gna.animImage[side][index][k].enabled ? "*" : ""));
                return string.Join(" ", parts);
            }
            // girdSize[0] is the column count and girdSize[1] the row count. " finished" is
            // appended once the gate's finish flag is set.
            sb.Append("board " + g.girdSize[0] + "x" + g.girdSize[1] + (g.finish ? " finished" : "") + "\n");
            for (int y = 0; y < g.girdSize[1]; y++)
            {
                for (int x = 0; x < g.girdSize[0]; x++)
                {
                    // cellsScript is indexed column first, as [x, y], which is the reverse of the
                    // cells board's Cells[r][c].
                    int t = g.cellsScript[x, y].typeCell;
                    sb.Append(t == Griddle.paint ? '#' : t == Griddle.cross ? 'x' : '.');
                }
                sb.Append("  " + GClues(1, y) + "\n");
            }
            for (int x = 0; x < g.girdSize[0]; x++) sb.Append("col " + x + ": " + GClues(0, x) + "\n");
            return sb.ToString();
        }
    }
}
