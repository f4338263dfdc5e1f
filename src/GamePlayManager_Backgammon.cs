/*
 * Runs the turn cycle of a backgammon game. It builds the starting board, decides who moves first
 * from the opening roll, hands each roll to the checker controller for highlighting, and switches
 * turns. StartTurn and afterDiceRolled form the loop: afterDiceRolled receives each roll, and the
 * checker controller calls StartTurn when a player has no move. The current turn and the remaining
 * dice values are held here, and other controllers read them through the getters.
 */
using GooglePlayGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayManager_Backgammon : MonoBehaviour {
    [Header("controller")]
    public GameObject checkerController_obMnager;
    public GameObject PointsController_ObjManager;
    public GameObject DiceRollObject;
    public GameObject Gamplay_UIObj;

    public GameObject Player1TurnShow_Obj;
    public GameObject Player2TurnShow_Obj;

    public bool isAnyWhereClick;
    public GameObject WiningDialoge;
    public Text WiningText; //Shows Who is the winner Player of the current progress of game
    public Text WiningMesg;

    /// <summary>
    /// True until the opening roll has been handled; afterDiceRolled clears it.
    /// </summary>
    bool isFirstTurn = true;

    private RollTheDice_Controller diceControllerScript;
    private UIGamePlay_Controller UiGamePlayerController;
    private Pipe_PointsController pipeControllerScript;
    private CheckerController checkerControllerScript;

    private AppController_BackGammon.PlayerTurn Current_Player_Turn;

    /// <summary>
    /// Dice values still available this turn; null before the first roll, then shortened by
    /// RemoveDiceNumberUsed as moves use them.
    /// </summary>
    int[] CurrentTurn_PlayerDiceNumbers;

    /// <summary>
    /// Shared across every SpwingChecker call, so the prefab index keeps advancing through all four
    /// stacks and ends at 15.
    /// </summary>
    int PlayerCheckerArrayIndex;

    int turnCounter;

    void Awake() {
        //#Region Get Controller Script From Controller Objects :: Access Controller Script ;;
        checkerControllerScript = checkerController_obMnager.GetComponent<CheckerController>();
        pipeControllerScript = PointsController_ObjManager.GetComponent<Pipe_PointsController>();
    }

    void Start() {
        diceControllerScript = DiceRollObject.GetComponent<RollTheDice_Controller>();
        UiGamePlayerController = Gamplay_UIObj.GetComponent<UIGamePlay_Controller>();

        // PLAYER_1 only holds the turn provisionally; the opening roll may hand it to the other
        // side.
        Current_Player_Turn = AppController_BackGammon.PlayerTurn.PLAYER_1;
        Init_BoardData();
        StartTurn();
    }

    private void Update() {
        if (Input.GetMouseButtonUp(0)) {
            if(!isAnyWhereClick)
            {
            }
        }
    }

    void checkerHilightAfterClickAnyWhereWhenClickLeftOnChcker()
    {
        // The dice are null until the first roll, so highlighting is skipped before then.
        if (GetCurrentDiceNumbers() != null)
        {
            checkerControllerScript.HighLight_MoveableChecker(GetCurrentPlayerTurn(), GetCurrentDiceNumbers());
            pipeControllerScript.Offlight_Deactivate_SelectedPoints();
        }
    }

    void IsclickAny_WareFalse()
    {
        isAnyWhereClick = false;
    }
    #region Turn Controls

    public int[] GetCurrentDiceNumbers() {
        return CurrentTurn_PlayerDiceNumbers;
    }

    public void StartTurn() {
        turnCounter++;
        // On the first turn the dice service is started with true and the turn is not switched,
        // because the opening roll decides who begins; every later turn passes to the other side
        // first.
        if (isFirstTurn) {
            diceControllerScript.service_ON_forDice(true);
        } else {
            diceControllerScript.service_ON_forDice(false);
            Turn_Switch();
        }
    }

    public void afterDiceRolled(int[] pr_DiceNumbers) {
        CurrentTurn_PlayerDiceNumbers = pr_DiceNumbers;

        print("DICE Combinations :: " + string.Join(" - ", pr_DiceNumbers));

        if (isFirstTurn) {
            isFirstTurn = false;
            // The side holding the turn keeps it only when the first die is strictly higher: 5 and
            // 3 keeps PLAYER_1, while 3 and 3 or 2 and 6 switches. In AI mode a switch to the AI
            // also rolls the dice for it.
            if (pr_DiceNumbers[0] > pr_DiceNumbers[1]) {
            } else {
                Turn_Switch();
            }

            UiGamePlayerController.OpenPlayerTurn_Db(Current_Player_Turn.ToString());
            // The key joins the turn name, the play mode and "DW", so opening-roll wins are
            // counted separately per player and per mode.
            PlayerPreManager.PlayerWininDiceKey = Current_Player_Turn + AppController_BackGammon.gamePlayMode.ToString() + "DW";
            PlayerPreManager.SetPlayerDiceWing_Counter(PlayerPreManager.GetPlayerDiceWing_Counter(PlayerPreManager.PlayerWininDiceKey) + 1);
        }

        checkerControllerScript.HighLight_MoveableChecker(Current_Player_Turn, CurrentTurn_PlayerDiceNumbers);
        ShowCurrentPlayer_Turn(Current_Player_Turn);

        // Each roll counts once for the player whose turn it is.
        PlayerPreManager.PlayerDiceRollKey = GetCurrentPlayerTurn() + AppController_BackGammon.gamePlayMode.ToString() + "DR";
        PlayerPreManager.SetPlayerDiceRollCounter(PlayerPreManager.GetPlayerDiceRollCounter(PlayerPreManager.PlayerDiceRollKey) + 1);
    }

    public void Turn_Switch() {
        //Change Turn
        if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.AI) {
            // Only the change to the AI rolls the dice automatically; multiplayer switches never
            // roll.
            if (Current_Player_Turn == AppController_BackGammon.PlayerTurn.AI) {
                Current_Player_Turn = AppController_BackGammon.PlayerTurn.PLAYER_1;
            }
            else {
                Current_Player_Turn = AppController_BackGammon.PlayerTurn.AI;
                diceControllerScript.RollThe_Dice();
            }
        }
        else if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.MULTI_PLAYER) {
            if (Current_Player_Turn == AppController_BackGammon.PlayerTurn.PLAYER_1) {
                Current_Player_Turn = AppController_BackGammon.PlayerTurn.PLAYER_2;
            }
            else {
                Current_Player_Turn = AppController_BackGammon.PlayerTurn.PLAYER_1;
            }
        }

        print("Turn Switched :: " + Current_Player_Turn.ToString());

        ShowCurrentPlayer_Turn(Current_Player_Turn);
    }

    void ShowCurrentPlayer_Turn(AppController_BackGammon.PlayerTurn Pr_CurrentTurn) {

        // The active side's badge turns white with its child at index 1 shown, and the other turns
        // gray with that child hidden, so each badge needs at least two children.
        if (Pr_CurrentTurn == AppController_BackGammon.PlayerTurn.PLAYER_1) {
            Player2TurnShow_Obj.GetComponent<Image>().color = Color.gray;
            Player1TurnShow_Obj.GetComponent<Image>().color = Color.white;

            Player2TurnShow_Obj.transform.GetChild(1).gameObject.SetActive(false);
            Player1TurnShow_Obj.transform.GetChild(1).gameObject.SetActive(true);
        }
        else {
            Player2TurnShow_Obj.GetComponent<Image>().color = Color.white;
            Player1TurnShow_Obj.GetComponent<Image>().color = Color.gray;

            Player2TurnShow_Obj.transform.GetChild(1).gameObject.SetActive(true);
            Player1TurnShow_Obj.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    #endregion

    void Init_BoardData() {
        int[] _checksInstQty;
        int[] _Player1_Points;
        int[] _Player2_Points;

        DataManager.INSTANCE_DataMnager().GetCheckersInst_Data(AppController_BackGammon.gamePlayMode, AppController_BackGammon.boardDirection, out _Player1_Points, out _Player2_Points, out _checksInstQty);

        // Four stacks per side; each index pairs a quantity with one point for each player.
        for (int _point = 0; _point < 4; _point++) {
            SpwingChecker(_checksInstQty[_point], _Player1_Points[_point], _Player2_Points[_point],
                          checkerControllerScript.PLAYER1_IN_GAME_CHECKERS, checkerControllerScript.PLAYER2_IN_GAME_CHECKERS,
                          pipeControllerScript.all_Pipes);
        }
    }

    /// <summary>
    /// Each iteration spawns one checker per player from the same prefab index and places the two
    /// on the given pipes, which are looked up by index in all_Pipes.
    /// </summary>
    void SpwingChecker(int Pr_number, int Pr_PointNumber1, int Pr_PointNumber2, List<GameObject> Pr_PlayerCheckers1, List<GameObject> Pr_PlayerCheckers2, GameObject[] Pr_PlayerInitPoint) {

        for (int _checker = 0; _checker < Pr_number; _checker++) {
            GameObject _spwnedChecker_Player1 = Instantiate(Pr_PlayerCheckers1[PlayerCheckerArrayIndex]);
            Pr_PlayerInitPoint[Pr_PointNumber1].GetComponent<Point_Pipes>().initializeCheckerParameters(_spwnedChecker_Player1);

            GameObject _spwnedChecker_Player2 = Instantiate(Pr_PlayerCheckers2[PlayerCheckerArrayIndex]);
            Pr_PlayerInitPoint[Pr_PointNumber2].GetComponent<Point_Pipes>().initializeCheckerParameters(_spwnedChecker_Player2);

            PlayerCheckerArrayIndex++;
        }
    }

    /// <summary>
    /// Removes one occurrence of the used die value, hides that die, and replaces the array with
    /// one that is one entry shorter.
    /// </summary>
    public void RemoveDiceNumberUsed(int usedNumber) {

        for (int _dice = 0; _dice < CurrentTurn_PlayerDiceNumbers.Length; _dice++) {
            if (CurrentTurn_PlayerDiceNumbers[_dice] == usedNumber) {
                diceControllerScript.DisAppearUsedDice(usedNumber);

                for (int _dice1 = _dice; _dice1 < CurrentTurn_PlayerDiceNumbers.Length - 1; _dice1++) {
                    CurrentTurn_PlayerDiceNumbers[_dice] = CurrentTurn_PlayerDiceNumbers[_dice1 + 1];
                }

                break;
            }
        }

        int[] _tempDiceNumbers = CurrentTurn_PlayerDiceNumbers;

        // Worked case: {2,5} after using 2 becomes {5,5} after the shift, then {5} after this
        // copy.
        CurrentTurn_PlayerDiceNumbers = new int[_tempDiceNumbers.Length - 1];

        for (int _dice1 = 0; _dice1 < CurrentTurn_PlayerDiceNumbers.Length; _dice1++) {
            CurrentTurn_PlayerDiceNumbers[_dice1] = _tempDiceNumbers[_dice1];
        }
    }

    public AppController_BackGammon.PlayerTurn GetCurrentPlayerTurn() {

        return Current_Player_Turn;
    }

}
