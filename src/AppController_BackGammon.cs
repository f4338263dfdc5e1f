using UnityEngine;

/// <summary>
/// The game's settings, read by every script. The values are those of a fresh install: play
/// against the computer on the anticlockwise board, with help, legal moves and music on.
/// </summary>
public class AppController_BackGammon {

    public enum PlayMode { AI, MULTI_PLAYER }

    /// <summary>
    /// The names are compared with the checkers' tags; the computer plays the PLAYER_2 checkers.
    /// </summary>
    public enum PlayerTurn { PLAYER_1, PLAYER_2, AI }

    /// <summary>
    /// AntiClockWise: player 1 moves up the point indices, from point 0 to its home 18-23.
    /// </summary>
    public enum CheckerOrientation { AntiClockWise, ClockWise }

    public enum ShowHelper { ON }

    public enum LegalMoveHighlightType { Screen }

    public enum LegalMoveFlashType { Dynamic }

    public static PlayMode gamePlayMode = PlayMode.AI;
    public static CheckerOrientation boardDirection = CheckerOrientation.AntiClockWise;
    public static ShowHelper ShowHep_Promoter = ShowHelper.ON;
    public static LegalMoveHighlightType ShowLegal_Moves = LegalMoveHighlightType.Screen;
    public static LegalMoveFlashType FlashLegal_Move = LegalMoveFlashType.Dynamic;
    public static bool isMusic = true;
    public static bool isDialogue = false;

    /// <summary>
    /// The checker picked last; a click on a highlighted point moves it.
    /// </summary>
    public static GameObject selectedCheckertoMove;
}
