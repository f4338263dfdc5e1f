/*
 * Drives the backgammon game as a player would, on top of the EngineHost frame loop. Each test
 * registers the scenes, loads a build index and then sends text commands (click, key, wait)
 * through Scenes.Command, reading the board back as the text of Scenes.Show and checking it with
 * regular expressions. The helpers set up positions with the game's own calls: NewGame resets the
 * static mode, direction, saved prefs and random seed, Lay moves checkers, and MoveAny plays
 * whatever the screen offers. The tests share static state (EngineHost, PlayerPrefs, the random
 * generator), so each one starts by loading a fresh scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job driven as a player drives it: the example's scenes, typed clicks, keys and frames.
/// </summary>
public class GameTests {

    /// <summary>
    /// Constants, because attribute arguments such as InlineData accept only constant values.
    /// </summary>
    const AppController_BackGammon.PlayMode AI = AppController_BackGammon.PlayMode.AI;
    const AppController_BackGammon.PlayMode MULTI = AppController_BackGammon.PlayMode.MULTI_PLAYER;

    /// <summary>
    /// Looked up on every access: EngineHost.Load clears the scene roots, so a cached manager would
    /// belong to the scene that was dropped.
    /// </summary>
    static GamePlayManager_Backgammon Manager {
        get { return GameObject.Find("GamePlayManager").GetComponent<GamePlayManager_Backgammon>(); }
    }

    /// <summary>
    /// A fresh game scene with no statistics; seed 3 gives an opening roll of 6-2.
    /// </summary>
    static void NewGame(AppController_BackGammon.PlayMode mode, int seed = 3, AppController_BackGammon.CheckerOrientation direction = AppController_BackGammon.CheckerOrientation.AntiClockWise) {
        // The static mode and direction are set before Load builds and wakes the scene.
        AppController_BackGammon.gamePlayMode = mode;
        AppController_BackGammon.boardDirection = direction;
        // Clearing the prefs is what lets the statistics asserts below expect a counter of exactly
        // 1.
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        // Registering again is harmless, because EngineHost.Scene overwrites the builder stored
        // under each index.
        Scenes.Register();
        EngineHost.Load(3);
    }

    static void Do(string command) {
        // Command is expected to answer an empty string; any other answer fails here and shows
        // that text in the assertion message.
        Assert.Equal(string.Empty, Scenes.Command(command));
    }

    static string Top(string point) {
        return GameObject.Find(point).GetComponent<Point_Pipes>().GetTopChecker().name;
    }

    /// <summary>
    /// Lays the top checkers of one place on another, with the game's own call.
    /// </summary>
    static void Lay(string from, string to, int count) {
        for (int i = 0; i < count; i++) {
            // Top is read again on each pass, so every iteration lays whatever checker is on top
            // at that moment.
            GameObject.Find(to).GetComponent<Point_Pipes>().initializeCheckerParameters(GameObject.Find(Top(from)));
        }
    }

    /// <summary>
    /// Picks the first highlighted checker and its first lit point, and lets the move finish.
    /// </summary>
    static void MoveAny(out string checker, out string point) {
        // Takes the first name after "highlighted: ", stopping at a comma or a line end, so only
        // the first of a comma-separated list is kept.
        checker = Regex.Match(Scenes.Show(), @"highlighted: ([^,\n]+)").Groups[1].Value;
        Do("click " + checker);
        // The first board line whose name is followed by " (lit)" is the first destination
        // offered.
        point = Regex.Match(Scenes.Show(), @"(\S+) \(lit\)").Groups[1].Value;
        Do("click " + point);
        // At 0.02 s a frame, Run rounds 1.1 s to 55 frames.
        Do("wait 1.1");
    }

    static void MoveAny() {
        string checker, point;
        MoveAny(out checker, out point);
    }

    /// <summary>
    /// Player 1 with 14 checkers in its tray and one on point 22 bears the last one off with a 3.
    /// </summary>
    static void Win() {
        NewGame(MULTI);
        // 5 + 3 + 5 + 1 = 14 checkers go to the tray; the other checker from Point_0 is then laid
        // on Point_22.
        Lay("Point_11", "BearOff_Player1", 5);
        Lay("Point_16", "BearOff_Player1", 3);
        Lay("Point_18", "BearOff_Player1", 5);
        Lay("Point_0", "BearOff_Player1", 1);
        Lay("Point_0", "Point_22", 1);
        // The dice are handed straight to the manager instead of coming from a RollDice click, so
        // the roll does not depend on the seed.
        Manager.afterDiceRolled(new[] { 3, 1 });
        Do("click " + Top("Point_22"));
        Do("click BearOff_Player1");
        Do("wait 1.1");
    }

    [Fact]
    public void SplashLoadsTheMainMenuAfterFiveSecondsOnA16By9Camera() {
        Scenes.Register();
        EngineHost.Load(0);
        // Compared to three decimal places, about 1.778.
        Assert.Equal(16f / 9f, Camera.main.aspect, 3);
        // 4.9 s is 245 frames; the 0.2 s that follow bring the total to 5.1 s, past the
        // five-second mark, and the new scene loads at the end of the frame that asks for it.
        Do("wait 4.9");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SignInIsAskedForAtStartAndRefused() {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Output is captured only while Load runs. The stub's Authenticate calls back false at
        // once, so both lines have been written by the time Load returns.
        Console.SetOut(log);
        Scenes.Register();
        EngineHost.Load(0);
        // The console is restored before asserting, so a failure prints normally.
        Console.SetOut(console);
        Assert.Contains("in SignIN", log.ToString());
        Assert.Contains("Authenticated False", log.ToString());
    }

    [Fact]
    public void MainMenuBackKeyTogglesRateUsAndQuitQuits() {
        bool quit = false;
        Action onQuit = () => quit = true;
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        EngineHost.Load(1);
        Do("key escape");
        Assert.Contains("dialog RateUsDialog", Scenes.Show());
        Do("key escape");
        Assert.DoesNotContain("dialog RateUsDialog", Scenes.Show());
        // The handler is attached only around the click, because the quitting event outlives this
        // test.
        Application.quitting += onQuit;
        Do("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Theory]
    [InlineData(AI, "Me vs CPU")]
    [InlineData(MULTI, "P1 vs P2")]
    public void NewGameLaysFifteenCheckersASideOnTheStartingPoints(AppController_BackGammon.PlayMode mode, string names) {
        NewGame(mode);
        string screen = Scenes.Show();
        Assert.StartsWith("scene 3\n" + names + ", turn PLAYER_1", screen);
        // 2 + 5 + 3 + 5 checkers give player 1 fifteen on points 0, 11, 16 and 18, and player 2
        // has fifteen on 5, 7, 12 and 23. Nothing is highlighted before a roll.
        Assert.Matches(@"Point_0: 2 PLAYER_1.*\nPoint_5: 5 PLAYER_2.*\nPoint_7: 3 PLAYER_2.*\nPoint_11: 5 PLAYER_1.*\nPoint_12: 5 PLAYER_2.*\nPoint_16: 3 PLAYER_1.*\nPoint_18: 5 PLAYER_1.*\nPoint_23: 2 PLAYER_2.*\nhighlighted: \n", screen);
    }

    [Fact]
    public void TheLeftBoardMirrorsTheStartingPoints() {
        NewGame(MULTI, 3, AppController_BackGammon.CheckerOrientation.ClockWise);
        Assert.Matches(@"Point_0: 2 PLAYER_2.*\nPoint_5: 5 PLAYER_1.*\nPoint_7: 3 PLAYER_1.*\nPoint_11: 5 PLAYER_2.*\nPoint_12: 5 PLAYER_1.*\nPoint_16: 3 PLAYER_2.*\nPoint_18: 5 PLAYER_2.*\nPoint_23: 2 PLAYER_1.*\nhighlighted: \n", Scenes.Show());
    }

    [Fact]
    public void OpeningRollGivesTheTurnToTheHigherFirstDie() {
        // Seed 1 rolls 3 and 5, which gives the toss to player 2.
        NewGame(MULTI, 1);
        Do("click RollDice");
        Do("wait 1");
        string screen = Scenes.Show();
        Assert.Contains("turn PLAYER_2, dice 3 5\n", screen);
        Assert.Contains("dialog PlayerTurnDb: PLAYER_2 Win Toss", screen);
        Assert.Matches(@"highlighted: P2_\d+\(Clone\)(, P2_\d+\(Clone\))*\n", screen);
        Assert.Equal(1, PlayerPreManager.GetPlayerDiceWing_Counter("PLAYER_2MULTI_PLAYERDW"));
        Do("wait 1");
        // One more second later, the toss dialog has closed.
        Assert.DoesNotContain("PlayerTurnDb", Scenes.Show());
    }

    [Fact]
    public void AMoveSpendsItsDieAndTheLastDiePassesTheTurn() {
        NewGame(MULTI);
        Do("click RollDice");
        Do("wait 1");
        string checker, point;
        // The first move uses one die, leaving one. The second move, at 461, uses the last die and
        // passes the turn.
        MoveAny(out checker, out point);
        string screen = Scenes.Show();
        Assert.Matches(point + @": \d+ PLAYER_1, top " + Regex.Escape(checker) + "\n", screen);
        Assert.Matches(@"turn PLAYER_1, dice \d\n", screen);
        Assert.Single(Manager.GetCurrentDiceNumbers());
        MoveAny();
        Assert.Contains("turn PLAYER_2, dice 1 1\n", Scenes.Show());
        Assert.NotNull(GameObject.Find("RollDice"));
        Do("click RollDice");
        Do("wait 1");
        Assert.Equal(1, PlayerPreManager.GetPlayerDiceRollCounter("PLAYER_2MULTI_PLAYERDR"));
    }

    [Fact]
    public void DoublesShowFourDiceAndGiveFourMoves() {
        NewGame(MULTI);
        Manager.afterDiceRolled(new[] { 2, 1 });
        MoveAny();
        MoveAny();
        // Reseeding just before the click fixes the next roll at double 2, which shows as four
        // dice.
        UnityEngine.Random.InitState(22);
        Do("click RollDice");
        Do("wait 1");
        Assert.Contains("turn PLAYER_2, dice 2 2 2 2\n", Scenes.Show());
        // Each move spends one of the four dice, leaving 3, 2, 1 and then 0; after the last one
        // the turn passes.
        for (int move = 3; move >= 0; move--) {
            MoveAny();
            Assert.Equal(move, Manager.GetCurrentDiceNumbers().Length);
        }
        Assert.Contains("turn PLAYER_1", Scenes.Show());
    }

    /// <summary>
    /// Player 2's lone checker on point 14 is hit from point 11 with a 3.
    /// </summary>
    static void Hit() {
        NewGame(MULTI);
        // This leaves player 2 a single checker on point 14, which point 11 reaches with the 3 (11
        // + 3 = 14).
        Lay("Point_12", "Point_14", 1);
        Manager.afterDiceRolled(new[] { 3, 1 });
        Do("click " + Top("Point_11"));
        Do("click Point_14");
        Do("wait 1.1");
    }

    [Fact]
    public void HittingALoneCheckerSendsItToItsBar() {
        Hit();
        string screen = Scenes.Show();
        Assert.Contains("Point_14: 1 PLAYER_1", screen);
        Assert.Contains("Bar_Player2: 1 PLAYER_2", screen);
        Assert.Equal(1, PlayerPreManager.GetPlayerKillCheckerCounter("PLAYER_1MULTI_PLAYERKC"));
    }

    [Fact]
    public void ACheckerOnTheBarEntersTheOpponentsHomeBoard() {
        Hit();
        // The name is taken while the checker sits on the bar, so it can be followed after it
        // enters.
        string bar = GameObject.Find("Bar_Player2").transform.GetChild(0).name;
        // This spends the 1 left over from Hit, so the turn passes to player 2.
        MoveAny();
        Manager.afterDiceRolled(new[] { 2, 5 });
        Assert.Contains("highlighted: " + bar + "\n", Scenes.Show());
        Do("click " + bar);
        // Player 2 enters at 24 minus the die: a 5 lands on 19 and a 2 on 22.
        Assert.Matches(@"Point_19 \(lit\): empty\nPoint_22 \(lit\): empty\n", Scenes.Show());
        Do("click Point_22");
        Do("wait 1.1");
        Assert.Contains("Point_22: 1 PLAYER_2, top " + bar, Scenes.Show());
    }

    [Fact]
    public void WithNoMoveTheDialogShowsAndTheTurnPasses() {
        NewGame(MULTI);
        Lay("Point_7", "Point_23", 3);
        // With 3 + 5 + 5 checkers added to the 2 it already held, Point_23 has all fifteen of
        // player 2's checkers. Player 1's pair on 17 blocks the 6 (23 − 6 = 17), and its five on
        // 18 block the 5.
        Lay("Point_5", "Point_23", 5);
        Lay("Point_12", "Point_23", 5);
        Lay("Point_0", "Point_17", 2);
        Manager.afterDiceRolled(new[] { 5, 6 });
        Assert.Contains("turn PLAYER_2", Scenes.Show());
        // The dialog appears after 1.6 s and is gone 1.5 s later, when the turn passes.
        Do("wait 1.6");
        Assert.Contains("dialog NoMovesDialoge", Scenes.Show());
        Do("wait 1.5");
        string screen = Scenes.Show();
        Assert.DoesNotContain("NoMovesDialoge", screen);
        Assert.Contains("turn PLAYER_1", screen);
        Assert.NotNull(GameObject.Find("RollDice"));
    }

    [Fact]
    public void BearingOffTheFifteenthCheckerWins() {
        Win();
        string screen = Scenes.Show();
        Assert.Contains("BearOff_Player1: 15 PLAYER_1", screen);
        Assert.Contains("dialog WiningDialoge: Congratulation | Player 1 Win!", screen);
        Assert.Equal(1, PlayerPreManager.GetPlayerWiningValue("PLAYER_1MULTI_PLAYERPW"));

        // On the left board player 1 bears off below point 0, into its own tray all the same; its
        // home board there is points 0-5, as that board's scene lists it.
        NewGame(MULTI, 3, AppController_BackGammon.CheckerOrientation.ClockWise);
        Pipe_PointsController pipes = GameObject.Find("PipeController").GetComponent<Pipe_PointsController>();
        // The home board is overridden to the first six pipes, points 0-5, as the comment above
        // describes.
        pipes.homeBoardPipes_player1 = new List<GameObject>(pipes.all_Pipes).GetRange(0, 6);
        // 5 + 3 + 4 + 2 = 14 checkers go to the tray, and Point_5's last checker is laid on
        // Point_1.
        Lay("Point_12", "BearOff_Player1", 5);
        Lay("Point_7", "BearOff_Player1", 3);
        Lay("Point_5", "BearOff_Player1", 4);
        Lay("Point_23", "BearOff_Player1", 2);
        Lay("Point_5", "Point_1", 1);
        // The destination is checked directly before the move is played through clicks.
        Assert.Equal("BearOff_Player1", pipes.GetDestination_PipesList(1, 3, GameObject.Find(Top("Point_1"))).name);
        Manager.afterDiceRolled(new[] { 3, 1 });
        Do("click " + Top("Point_1"));
        Do("click BearOff_Player1");
        Do("wait 1.1");
        Assert.Contains("dialog WiningDialoge: Congratulation | Player 1 Win!", Scenes.Show());
    }

    [Fact]
    public void TheComputerRollsAndMovesByItself() {
        NewGame(AI);
        // With seed 3 the 6-2 opening goes to player 1 even against the computer.
        Do("wait 2");
        Assert.Contains("turn PLAYER_1, dice 6 2", Scenes.Show());
        MoveAny();
        MoveAny();
        // Lines that mention player 1 and the highlighted line are removed, so the comparison at
        // 576 sees only the computer's checkers move.
        string before = Regex.Replace(Scenes.Show(), @"(?m)^.*PLAYER_1.*$|^highlighted.*$", string.Empty);
        Do("wait 6");
        string screen = Scenes.Show();
        Assert.Contains("turn PLAYER_1", screen);
        Assert.NotEqual(before, Regex.Replace(screen, @"(?m)^.*PLAYER_1.*$|^highlighted.*$", string.Empty));
        Assert.NotNull(GameObject.Find("RollDice"));
    }

    [Fact]
    public void InGameDialogsOpenCloseAndLeave() {
        NewGame(MULTI);
        Manager.afterDiceRolled(new[] { 2, 1 });
        Do("key escape");
        Assert.Contains("dialog GameCloseDialoge", Scenes.Show());
        Do("key escape");
        Assert.DoesNotContain("GameCloseDialoge", Scenes.Show());
        Do("click Menu");
        Do("click Statistics");
        Do("click CloseStatistics");
        Assert.DoesNotContain("StatisticsDialoge", Scenes.Show());
        Do("click Statistics");
        Do("click ResetStats");
        Assert.Contains("dialog ResetWarningDialoge", Scenes.Show());
        Do("click ConfirmReset");
        Assert.Equal(0, PlayerPreManager.GetPlayerDiceWing_Counter("PLAYER_1MULTI_PLAYERDW"));
        Assert.Contains("dialog StatisticsDialoge", Scenes.Show());
        Do("click Menu");
        Assert.DoesNotContain("MenuDB", Scenes.Show());
        // Escape opens the close dialog, and its Home button returns to scene 1.
        Do("key escape");
        Do("click Home");
        Assert.Equal(1, Application.loadedLevel);

        // Each Win starts a fresh game, so each end-of-game button is tried from a new win.
        Win();
        Do("click ModeSelection");
        Assert.Equal(2, Application.loadedLevel);
        Win();
        Do("click Replay");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Contains("Point_0: 2 PLAYER_1", Scenes.Show());
        Assert.DoesNotContain("WiningDialoge", Scenes.Show());
    }

    [Fact]
    public void APointWithTwoOpposingCheckersIsClosed() {
        NewGame(MULTI);
        // Point_6 only holds the three checkers taken off; Point_12 keeps two, and that closes it
        // to the 1 (11 + 1 = 12) while the 2 lights 13.
        Lay("Point_12", "Point_6", 3);
        Manager.afterDiceRolled(new[] { 2, 1 });
        Do("click " + Top("Point_11"));
        string screen = Scenes.Show();
        Assert.Contains("Point_13 (lit)", screen);
        Assert.Contains("Point_12: 2 PLAYER_2", screen);
    }

    [Fact]
    public void BearingOffIsOfferedOnlyWithAllFifteenHome() {
        NewGame(MULTI);
        Lay("Point_11", "Point_23", 5);
        Lay("Point_16", "Point_23", 3);
        Lay("Point_18", "Point_23", 5);
        Lay("Point_0", "Point_23", 1);
        // The checker on 17 lies outside points 18-23, so not all fifteen are home. The checkers
        // on 23 have no move without bearing off, so only the one on 17 is highlighted.
        Lay("Point_0", "Point_17", 1);
        Manager.afterDiceRolled(new[] { 6, 5 });
        Assert.Contains("highlighted: " + Top("Point_17") + "\n", Scenes.Show());
        Do("click " + Top("Point_17"));
        Assert.DoesNotContain("BearOff_Player1 (lit)", Scenes.Show());

        // The computer's home board, points 0-5, counts its own five checkers, not player 1's two.
        NewGame(AI);
        Assert.Equal(5, GameObject.Find("PipeController").GetComponent<Pipe_PointsController>().getCheckerCount_OnHomeBoardPipes(AppController_BackGammon.PlayerTurn.AI));
    }

    [Fact]
    public void TheComputerWinningTheTossPlaysTheTossDiceOnly() {
        NewGame(AI, 1);
        Do("wait 6");
        string screen = Scenes.Show();
        Assert.Contains("turn PLAYER_1", screen);
        int pips = 0;
        // Pips count each checker as its point index plus one. At the start this is 6×5 + 8×3 +
        // 13×5 + 24×2 = 167, and playing the toss dice 3 and 5 takes off 8.
        foreach (Match point in Regex.Matches(screen, @"Point_(\d+): (\d+) PLAYER_2")) {
            pips += (int.Parse(point.Groups[1].Value) + 1) * int.Parse(point.Groups[2].Value);
        }
        Assert.Equal(167 - 3 - 5, pips);
    }

    [Fact]
    public void ACheckerOnTheBarThatCannotEnterBlocksEveryOtherMove() {
        Hit();
        MoveAny();
        // Entering with a 6 needs point 24 − 6 = 18, which holds player 1's five checkers, so
        // nothing can be highlighted.
        Manager.afterDiceRolled(new[] { 6, 6, 6, 6 });
        Assert.Contains("highlighted: \n", Scenes.Show());
        Do("wait 1.6");
        Assert.Contains("dialog NoMovesDialoge", Scenes.Show());
    }
}
