/*
 * Supplies the starting layout of the checkers as three parallel four-entry arrays: how many
 * checkers go on each stack, and the zero-based point index of that stack for each player. One
 * shared instance is created lazily, and the game manager reads it when it spawns the board.
 */
using UnityEngine;

public class DataManager {

    public static DataManager INSTANCE;

    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static DataManager INSTANCE_DataMnager() {
        if (INSTANCE == null) {
            INSTANCE = new DataManager();
        }
        return INSTANCE;
    }

    /// <summary>
    /// Any mode or direction not matched below leaves all three arrays as four zeros, so no
    /// checkers are spawned.
    /// </summary>
    public void GetCheckersInst_Data(AppController_BackGammon.PlayMode Pr_GameMode, AppController_BackGammon.CheckerOrientation Pr_BoardDirection, out int[] Player1_Points, out int[] Player2_Points, out int[] checksInstQty) {
        Player1_Points = new int[4];
        Player2_Points = new int[4];
        checksInstQty = new int[4];

        switch (Pr_GameMode) {
            case AppController_BackGammon.PlayMode.MULTI_PLAYER:
                switch (Pr_BoardDirection) {
                    case AppController_BackGammon.CheckerOrientation.AntiClockWise:
                        // The quantities 2+5+3+5 give each side its 15 checkers; entry i of both
                        // point arrays receives checksInstQty[i] checkers.
                        checksInstQty = new int[] { 2, 5, 3, 5 };

                        Player1_Points = new int[] { 00/*point number :01*/, 11, 16, 18 };
                        Player2_Points = new int[] { 23/*point number :24*/, 12, 7, 5};
                        break;

                    case AppController_BackGammon.CheckerOrientation.ClockWise:
                        // The LEFT layout mirrors RIGHT: each index becomes 23 minus it, e.g. 0
                        // becomes 23 and 11 becomes 12, with the same quantities.
                        checksInstQty = new int[] { 2, 5, 3, 5 };

                        Player1_Points = new int[] { 23/*point number :01*/, 12, 07, 05};
                        Player2_Points = new int[] { 00/*point number :24*/, 11, 16, 18 };
                        break;


                }

                
                break;
            case AppController_BackGammon.PlayMode.AI:
                // AI games always use the anticlockwise multiplayer layout, whatever the board
                // direction.
                checksInstQty = new int[] { 2, 5, 3, 5 };
                Player1_Points = new int[] { 00/*point number :01*/, 11, 16, 18 };
                Player2_Points = new int[] { 23/*point number :24*/, 12, 7, 5 };
                break;
            default:
                break;
        }
    }

    void Fun() {

    }
}
