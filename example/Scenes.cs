/*
 * Turns scenes into code and typed commands into engine input. Register gives EngineHost one
 * builder per build index, and each builder empties the button map and dialog list before it runs,
 * so both only ever hold the objects of the scene that was loaded last. Register must run before
 * the first load. The builders wire the game's components to one another and keep the actions that
 * the game's buttons would fire. Command parses a line and either calls Click and Show, which find
 * objects by name among the active ones, or drives EngineHost directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene in code as its scene file would hold it, with every inspector
/// field wired, taps buttons as the game wires them and prints what the screen would show. Blank
/// sprites and silent clips stand in for the art and sounds; every rule lives in src/.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Maps each object made by Button to the action its click would fire. The key is the object
    /// itself, but Click reaches it through GameObject.Find, so of two active buttons with one name
    /// only the first found can be tapped.
    /// </summary>
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
    /// <summary>
    /// Every dialog that Dialog built, in build order; Show walks it in that order.
    /// </summary>
    static readonly List<GameObject> dialogs = new List<GameObject>();

    /// <summary>
    /// Build index 0 is the splash, 1 the main menu, 2 the mode selection (not part of this code)
    /// and 3 the game.
    /// </summary>
    public static void Register() {
        // The array position is the build index; index 2 builds nothing, so loading it gives an
        // empty scene.
        Action[] builders = { Splash, MainMenu, () => { }, Game };
        for (int index = 0; index < builders.Length; index++) {
            // The builder is copied into a local each pass; a lambda that read builders[index]
            // would see the loop variable after the loop, when it is 4 and out of range.
            Action build = builders[index];
            EngineHost.Scene(index, () => {
                // Clearing first drops the previous scene's objects, so the map and list never
                // keep objects from a scene that has been left.
                buttons.Clear();
                dialogs.Clear();
                build();
            });
        }
    }

    /// <summary>
    /// One typed line: click NAME, key escape, wait S, load N or show. Returns what it prints.
    /// </summary>
    public static string Command(string line) {
        // The limit of two parts keeps the whole rest of the line as one argument, so a name that
        // holds spaces reaches Click intact; "click Dice_0" gives the argument "Dice_0".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        float seconds;
        int index;
        // A blank or all-space line prints nothing.
        if (words.Length == 0) {
            return string.Empty;
        }
        if (words[0] == "click") {
            return Click(argument);
        }
        // Escape is the only key understood; any other "key" line falls through to the usage text.
        // The key is pressed and then one frame is run, so scripts see it in that frame.
        if (words[0] == "key" && argument == "escape") {
            EngineHost.Press(KeyCode.Escape);
            EngineHost.Step();
            return string.Empty;
        }
        // The invariant culture makes "0.5" parse the same on every locale; a value that is not a
        // number falls through to the usage text.
        if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
            EngineHost.Run(seconds);
            return string.Empty;
        }
        // The range 0-3 matches the four builders, so "load 7" or "load x" prints the usage text.
        if (words[0] == "load" && int.TryParse(argument, out index) && index >= 0 && index <= 3) {
            EngineHost.Load(index);
            return string.Empty;
        }
        if (words[0] == "show") {
            return Show();
        }
        return "commands: click NAME, key escape, wait S, load 0-3, show\n";
    }

    /// <summary>
    /// Taps the active object of that name as its button would, then runs one frame.
    /// </summary>
    public static string Click(string name) {
        // Find sees only active objects, so a button inside a closed dialog answers "no active
        // object" until the dialog opens.
        GameObject target = GameObject.Find(name);
        Action onClick;
        if (target == null) {
            return "no active object " + name + "\n";
        }
        // Checkers and points take clicks through their own scripts, so they are tried before the
        // button map; a checker on a point is found by its own name.
        if (target.GetComponent<Checker>()) {
            target.GetComponent<Checker>().ClickChecker();
        } else if (target.GetComponent<Point_Pipes>()) {
            target.GetComponent<Point_Pipes>().Clicked_Points();
        } else if (buttons.TryGetValue(target, out onClick)) {
            onClick();
        } else {
            return name + " is not a button\n";
        }
        // After the handler, one frame runs with the click set, so anything that polls the mouse
        // or waits for the next update acts before the command returns.
        EngineHost.Click();
        EngineHost.Step();
        return string.Empty;
    }

    /// <summary>
    /// The screen in text: the scene, names, turn, dice, every place that holds checkers or is lit,
    /// the highlighted checkers and each open dialog with its texts.
    /// </summary>
    public static string Show() {
        // loadedLevel is the build index, so the game scene prints "scene 3".
        StringBuilder screen = new StringBuilder("scene " + Application.loadedLevel + "\n");
        GameObject managerObj = GameObject.Find("GamePlayManager");
        // Only the game scene holds GamePlayManager; in the other scenes the screen is the scene
        // line plus any open dialogs.
        if (managerObj != null) {
            UIGamePlay_Controller ui = GameObject.Find("UIGamePlay_Controller").GetComponent<UIGamePlay_Controller>();
            Pipe_PointsController pipes = GameObject.Find("PipeController").GetComponent<Pipe_PointsController>();
            Transform dice = GameObject.Find("DiceParent_Controller").transform;
            screen.Append(ui.Player1Text.text + " vs " + ui.Player2Text.text + ", turn " + managerObj.GetComponent<GamePlayManager_Backgammon>().GetCurrentPlayerTurn() + ", dice");
            for (int i = 0; i < dice.childCount; i++) {
                // Only active dice are listed. Their sprites are the faces named by Blank, so a
                // roll of 3 and 5 with two dice shown prints "dice 3 5".
                if (dice.GetChild(i).gameObject.activeSelf) {
                    screen.Append(" " + dice.GetChild(i).GetComponent<SpriteRenderer>().sprite.name);
                }
            }
            screen.AppendLine();
            // The order is the 24 points by index, then the two bars, then the two trays, and
            // lines print in that order.
            List<GameObject> places = new List<GameObject>(pipes.all_Pipes);
            places.AddRange(new[] { GameObject.Find("Bar_Player1"), GameObject.Find("Bar_Player2"), pipes.player1BearOffBoard, pipes.player2BearOffBoard });
            List<string> highlighted = new List<string>();
            foreach (GameObject place in places) {
                // Bars have no Point_Pipes, so they are never lit.
                bool lit = place.GetComponent<Point_Pipes>() && place.GetComponent<Point_Pipes>().isPointActivate;
                int count = place.transform.childCount;
                if (count > 0 || lit) {
                    // The last child is the checker placed most recently, since a new child goes
                    // last among its siblings.
                    Transform top = count > 0 ? place.transform.GetChild(count - 1) : null;
                    // A lit point with no checkers prints as "Point_5 (lit): empty"; a point with
                    // three checkers gives the count, the top checker's tag and its name.
                    screen.AppendLine(place.name + (lit ? " (lit)" : string.Empty) + ": " + (top == null ? "empty" : count + " " + top.tag + ", top " + top.name));
                }
                for (int i = 0; i < count; i++) {
                    // Child 1 of a checker is its Highlight object, as Checkers builds it; every
                    // child of a place is read this way.
                    if (place.transform.GetChild(i).GetChild(1).gameObject.activeSelf) {
                        highlighted.Add(place.transform.GetChild(i).name);
                    }
                }
            }
            screen.AppendLine("highlighted: " + string.Join(", ", highlighted));
        }
        // activeInHierarchy leaves out a dialog that is itself open but sits under a closed one,
        // such as StatisticsDialoge inside a hidden parent.
        foreach (GameObject dialog in dialogs) {
            if (dialog.activeInHierarchy) {
                List<string> texts = new List<string>();
                Texts(dialog.transform, texts);
                screen.AppendLine("dialog " + dialog.name + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : string.Empty));
            }
        }
        return screen.ToString();
    }

    /// <summary>
    /// Collects non-empty texts depth first, a node before its children, so a dialog's texts print
    /// in hierarchy order.
    /// </summary>
    static void Texts(Transform node, List<string> texts) {
        if (node.GetComponent<Text>() && node.GetComponent<Text>().text != string.Empty) {
            texts.Add(node.GetComponent<Text>().text);
        }
        for (int i = 0; i < node.childCount; i++) {
            Texts(node.GetChild(i), texts);
        }
    }

    static void Splash() {
        new GameObject("SplashController").AddComponent<SplastTogammonMenu>();
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<multiRez>();
        // The Ray image sits under a canvas of its own at the root.
        GameObject ray = Ui("Ray", Ui("Canvas", null));
        ray.AddComponent<Image>().sprite = Blank("Ray");
        ray.AddComponent<rotationray>();
        new GameObject("PlayGames").AddComponent<PSActivate>();
    }

    static void MainMenu() {
        GameObject canvas = Ui("Canvas", null);
        // The main menu's escape handling lives on the canvas; isMainMenu selects its main-menu
        // behaviour, and its rate-us dialog starts hidden.
        EscapeScript escape = canvas.AddComponent<EscapeScript>();
        escape.isMainMenu = true;
        escape.rateUsDialog = Dialog("RateUsDialog", canvas);
        Button("Quit", canvas, escape.ApplicationQuite);
    }

    static void Game() {
        GameObject canvas = Ui("Canvas", null);
        // These names are the ones Show and the game's scripts look up, so renaming any of them
        // breaks those lookups.
        GameObject managerObj = new GameObject("GamePlayManager");
        GameObject checkersObj = new GameObject("CheckersController");
        GameObject pipesObj = new GameObject("PipeController");
        GameObject diceObj = new GameObject("DiceParent_Controller");
        GameObject uiObj = new GameObject("UIGamePlay_Controller");
        new GameObject("MySounds").AddComponent<AudioSource>();
        GamePlayManager_Backgammon manager = managerObj.AddComponent<GamePlayManager_Backgammon>();
        CheckerController checkers = checkersObj.AddComponent<CheckerController>();
        Pipe_PointsController pipes = pipesObj.AddComponent<Pipe_PointsController>();
        RollTheDice_Controller dice = diceObj.AddComponent<RollTheDice_Controller>();
        UIGamePlay_Controller ui = uiObj.AddComponent<UIGamePlay_Controller>();

        // The board: points 0-23 (home boards 18-23 for player 1, 0-5 for player 2), bars, trays.
        GameObject board = Ui("Board", canvas);
        board.AddComponent<Image>();
        // The array index is the point number used by the home-board ranges below.
        pipes.all_Pipes = new GameObject[24];
        for (int i = 0; i < 24; i++) {
            pipes.all_Pipes[i] = Point("Point_" + i, "Point_Pipes", board, managerObj, checkersObj, pipesObj);
        }
        // GetRange copies the slots, not the objects: player 1's home is points 18-23 and player
        // 2's home is points 0-5, and both lists share the board's GameObjects.
        pipes.homeBoardPipes_player1 = new List<GameObject>(pipes.all_Pipes).GetRange(18, 6);
        pipes.homeBoardPipes_player2 = new List<GameObject>(pipes.all_Pipes).GetRange(0, 6);
        // The chained assignment makes the pipe and checker controllers hold the same tray object,
        // which is tagged BEAROFF_1 or BEAROFF_2 and made clickable as a point.
        pipes.player1BearOffBoard = checkers.bearofPlayer1 = Point("BearOff_Player1", "BEAROFF_1", board, managerObj, checkersObj, pipesObj);
        pipes.player2BearOffBoard = checkers.bearoffPlayer2 = Point("BearOff_Player2", "BEAROFF_2", board, managerObj, checkersObj, pipesObj);
        // The bars are plain holders with 15 slots and no Point_Pipes, so clicking one answers "is
        // not a button".
        Ui("Bar_Player1", board).AddComponent<PosProvider>().ParentChiledPostion = Slots(15);
        Ui("Bar_Player2", board).AddComponent<PosProvider>().ParentChiledPostion = Slots(15);
        pipes.DiceController = diceObj;
        pipes.GamePlayManager_Backgammon_Script = manager;
        pipes.PipeClick_Sound = new AudioClip();

        checkers.PipeController = pipesObj;
        checkers.DiceController = diceObj;
        checkers.gameManager = managerObj;
        checkers.noMovesDialogeBox = Dialog("NoMovesDialoge", canvas);
        checkers.KillChecker_Sound = new AudioClip();
        checkers.CheckerClickSound = new AudioClip();
        checkers.AliveChecker_Sound = new AudioClip();
        checkers.DialoOpenSound = new AudioClip();
        checkers.checkerMovmentSound = new AudioClip();
        checkers.PLAYER1_IN_GAME_CHECKERS = Checkers("P1_", "PLAYER_1");
        checkers.PLAYER2_IN_GAME_CHECKERS = Checkers("P2_", "PLAYER_2");

        // The dice: two main dice and two shown for doubles; the roll clip lasts a second.
        for (int i = 0; i < 4; i++) {
            GameObject die = new GameObject("Dice_" + i);
            die.transform.SetParent(diceObj.transform);
            die.AddComponent<SpriteRenderer>();
            die.AddComponent<DiceID>();
        }
        Animator roll = diceObj.AddComponent<Animator>();
        // The animator starts disabled. The host's one-second clip calls OnDiceRoll_AnimationEnd
        // once it has run, and enabling the animator restarts the clip from zero.
        roll.enabled = false;
        EngineHost.Clip(roll, 1f, "OnDiceRoll_AnimationEnd");
        diceObj.AddComponent<AudioSource>();
        dice.allDiceNumbers = new Sprite[6];
        for (int face = 1; face <= 6; face++) {
            // Slot face-1 holds the sprite named after the face, so index 0 is "1" and index 5 is
            // "6".
            dice.allDiceNumbers[face - 1] = Blank(face.ToString());
        }
        dice.Gamplay_UIObj = uiObj;
        dice.GP_ManagerObj = managerObj;
        dice.rollDiceBtn = Button("RollDice", canvas, dice.RollThe_Dice);
        // The roll button is hidden at first, so a click on it fails until the game shows it.
        dice.rollDiceBtn.SetActive(false);

        manager.checkerController_obMnager = checkersObj;
        manager.PointsController_ObjManager = pipesObj;
        manager.DiceRollObject = diceObj;
        manager.Gamplay_UIObj = uiObj;
        manager.Player1TurnShow_Obj = TurnIndicator("Player1Turn", canvas);
        manager.Player2TurnShow_Obj = TurnIndicator("Player2Turn", canvas);

        // The dialogs, with their buttons wired as the game wires them.
        ui.PlayerTurnDb = Dialog("PlayerTurnDb", canvas);
        // PlayerTurnDb holds a panel with a title and a toss text, and its OK button sits beside
        // the panel.
        GameObject panel = Ui("Panel", ui.PlayerTurnDb);
        Ui("Title", panel);
        Ui("TossText", panel).AddComponent<Text>();
        Button("OK", ui.PlayerTurnDb, ui.onOkClicked);
        // Manager and UI share one winning dialog; its two texts are reachable through the manager
        // only.
        manager.WiningDialoge = ui.WiningDialoge = Dialog("WiningDialoge", canvas);
        manager.WiningMesg = Ui("WiningMesg", ui.WiningDialoge).AddComponent<Text>();
        manager.WiningText = Ui("WiningText", ui.WiningDialoge).AddComponent<Text>();
        Button("Replay", ui.WiningDialoge, ui.RePlayGame);
        Button("ModeSelection", ui.WiningDialoge, ui.BackToModeSelection);
        ui.GameCloseDialoge = Dialog("GameCloseDialoge", canvas);
        Button("Home", ui.GameCloseDialoge, ui.APPLICATION_CLOSE);
        // The menu is held only by the closures below; no component gets a field for it.
        GameObject menu = Dialog("MenuDB", canvas);
        ui.StatisticsDialoge = Dialog("StatisticsDialoge", canvas);
        ui.ResetPlayerPrefabWarningDialoge = Dialog("ResetWarningDialoge", canvas);
        // The lambdas read ui.StatisticsDialoge when clicked, so they see the field as it is at
        // that moment.
        Button("Menu", canvas, () => ui.OpenDB(menu));
        Button("Statistics", menu, () => ui.OpenDB(ui.StatisticsDialoge));
        Button("CloseStatistics", ui.StatisticsDialoge, () => ui.CloseDB(ui.StatisticsDialoge));
        Button("ResetStats", ui.StatisticsDialoge, ui.RestStateValu_Fun);
        Button("ConfirmReset", ui.ResetPlayerPrefabWarningDialoge, ui.ResetPlayerPrePref_Value);
        ui.Player1Text = Ui("Player1Text", canvas).AddComponent<Text>();
        ui.Player2Text = Ui("Player2Text", canvas).AddComponent<Text>();
        ui.Board = board;
        ui.GamePlayBg = new GameObject("GamePlayBg");
        ui.GamePlayBg.AddComponent<SpriteRenderer>();
        ui.BoardSprite = new[] { Blank("Board") };
        ui.BackgroundSp = new[] { Blank("Background") };
        ui.DialoOpenSound = new AudioClip();
    }

    /// <summary>
    /// Every point gets a hidden Image, a disabled Animator and five stacking slots, and it is
    /// wired to the three controllers.
    /// </summary>
    static GameObject Point(string name, string tag, GameObject board, GameObject managerObj, GameObject checkersObj, GameObject pipesObj) {
        GameObject point = Ui(name, board);
        point.tag = tag;
        point.AddComponent<Image>().enabled = false;
        point.AddComponent<Animator>().enabled = false;
        Point_Pipes pipe = point.AddComponent<Point_Pipes>();
        pipe.checkerControllerObj = checkersObj;
        pipe.pipeController = pipesObj;
        pipe.GamPlayerManagerObj = managerObj;
        pipe.checkerLocalPosArry = Slots(5);
        return point;
    }

    /// <summary>
    /// Fifteen checker prefabs, kept out of the scene: child 0 the stack count, child 1 the
    /// highlight.
    /// </summary>
    static List<GameObject> Checkers(string prefix, string tag) {
        // The fifteen checkers are numbered from 1, as in P1_1 to P1_15, and each is registered
        // with EngineHost.Prefab.
        List<GameObject> prefabs = new List<GameObject>();
        for (int i = 1; i <= 15; i++) {
            GameObject checker = Ui(prefix + i, null);
            checker.tag = tag;
            checker.AddComponent<Image>();
            Ui("Count", checker).AddComponent<Text>();
            GameObject highlight = Ui("Highlight", checker);
            highlight.AddComponent<Image>();
            highlight.AddComponent<Animator>().enabled = false;
            checker.AddComponent<Checker>().Highlighting_Sp = Blank("Highlight");
            EngineHost.Prefab(checker);
            prefabs.Add(checker);
        }
        return prefabs;
    }

    static GameObject TurnIndicator(string name, GameObject canvas) {
        GameObject indicator = Ui(name, canvas);
        indicator.AddComponent<Image>();
        Ui("Frame", indicator);
        // The turn marker starts hidden.
        Ui("Marker", indicator).SetActive(false);
        return indicator;
    }

    /// <summary>
    /// Every UI object gets a RectTransform; a null parent leaves it at the scene's root.
    /// </summary>
    static GameObject Ui(string name, GameObject parent) {
        GameObject ui = new GameObject(name, typeof(RectTransform));
        if (parent != null) {
            ui.transform.SetParent(parent.transform);
        }
        return ui;
    }

    /// <summary>
    /// No Button component is added; the tap reaches onClick only through the map, and only while
    /// the object is active.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action onClick) {
        GameObject button = Ui(name, parent);
        button.AddComponent<Image>();
        buttons[button] = onClick;
        return button;
    }

    /// <summary>
    /// Dialogs start hidden and are registered so that Show can list them when open.
    /// </summary>
    static GameObject Dialog(string name, GameObject parent) {
        GameObject dialog = Ui(name, parent);
        dialog.AddComponent<Image>();
        dialog.SetActive(false);
        dialogs.Add(dialog);
        return dialog;
    }

    static Sprite Blank(string name) {
        Sprite blank = new Sprite();
        blank.name = name;
        return blank;
    }

    /// <summary>
    /// The slots are 50 units apart up the y axis: Slots(3) gives (0,0,0), (0,50,0) and (0,100,0).
    /// </summary>
    static Vector3[] Slots(int count) {
        Vector3[] slots = new Vector3[count];
        for (int i = 0; i < count; i++) {
            slots[i] = new Vector3(0, 50 * i, 0);
        }
        return slots;
    }
}
