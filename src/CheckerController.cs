/*
 * Decides which of the current player's checkers may move for a given roll, highlights them, and
 * on the AI's turn picks a checker and a destination at random. HighLight_MoveableChecker draws
 * candidates from one of three sources, in this order: checkers on the bar, bear-off candidates
 * once all fifteen sit in the home board, or the top checker of each point. A candidate is kept
 * only if some dice combination gives a destination that the pipe controller accepts. The kept
 * list is stored in a field so a later Offlight_Deactivate_TopCheckers call unhighlights the same
 * set. Captured checkers are tracked in per-player lists that KilledChecker fills and
 * UnLockCheckerAndClearFromList empties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckerController : MonoBehaviour {

    public GameObject PipeController;
    public GameObject DiceController;
    public GameObject gameManager;

    public GameObject noMovesDialogeBox;
    public GameObject bearofPlayer1;
    public GameObject bearoffPlayer2;

    public AudioClip KillChecker_Sound;
    public AudioClip CheckerClickSound;
    public AudioClip AliveChecker_Sound;
    public AudioClip DialoOpenSound;
    public AudioClip checkerMovmentSound;

    /// <summary>
    /// The game manager reads these prefab lists by a running index when it spawns the board, so
    /// their order decides which prefab lands on which starting stack.
    /// </summary>
    public List<GameObject> PLAYER1_IN_GAME_CHECKERS;
    public List<GameObject> PLAYER2_IN_GAME_CHECKERS;


    /// <summary>
    /// Checkers on the bar, one list per owner; getKilledChecker_FeasibleToMove only ever looks at
    /// entry 0.
    /// </summary>
    private List<GameObject> KILLEDCHECKER_OFPLAYER1;
    private List<GameObject> KILLEDCHECKER_OFPLAYER2;

    /// <summary>
    /// Holds the last candidate list built by a get...FeasibleToMove method; the same instance is
    /// returned to the caller and later unhighlighted, so it is replaced on every highlight pass.
    /// </summary>
    private List<GameObject> topCheckersList_forCurrentPlayer;
    private Pipe_PointsController Pipe_PointsControllerScript;
    private RollTheDice_Controller RollTheDice_ControllerScript;
    private GamePlayManager_Backgammon GamePlayManager_Backgammon_Script;

    private List<GameObject> TopHighLightCheckerList;

    // Use this for initialization
    void Awake () {
        // The lists are created here and the sibling controller scripts are cached once, so every
        // later call assumes the three inspector objects carry those components.
        KILLEDCHECKER_OFPLAYER1 = new List<GameObject>();
        KILLEDCHECKER_OFPLAYER2 = new List<GameObject>();

        Pipe_PointsControllerScript = PipeController.GetComponent<Pipe_PointsController>();
        RollTheDice_ControllerScript = DiceController.GetComponent<RollTheDice_Controller>();
        GamePlayManager_Backgammon_Script = gameManager.GetComponent<GamePlayManager_Backgammon>();
    }
   
    /// <summary>
    /// Bar checkers take priority, so while any are captured only they are offered. Otherwise
    /// bear-off rules apply only when the pipe controller counts all 15 of the current turn's
    /// checkers on home-board pipes.
    /// </summary>
    public void HighLight_MoveableChecker(AppController_BackGammon.PlayerTurn Player, int[] Pr_DiceNoList) {

        List<GameObject> topCheckersThatCanbeMovedToPipList;
        if (GetAll_KilledChecker(Player).Count > 0)
        {
            topCheckersThatCanbeMovedToPipList = getKilledChecker_FeasibleToMove(Player,Pr_DiceNoList);
        }
        else if(IsAllCheckerIn_HomeBoard(GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn()))
        {
            topCheckersThatCanbeMovedToPipList = getBearOffChecker_FeasibleToMove(Player, Pr_DiceNoList);
            print("Bear Off");
        }
        else
        {
            topCheckersThatCanbeMovedToPipList = getTopChecker_FeasibleToMove(Player, Pr_DiceNoList);
        }

        if(topCheckersThatCanbeMovedToPipList.Count !=0)
        {
            Highlight_Activate_Checkers(topCheckersThatCanbeMovedToPipList);
        }
        else
        {

            // When either bear-off tray already holds all 15 checkers a side has finished, so no
            // no-move dialog and no new turn are scheduled.
            if ((bearofPlayer1.transform.childCount == 15) || 
                (bearoffPlayer2.transform.childCount == 15))
            {
            }
            else
            {
                print("No Move Message");
                // With nothing movable, the dialog opens after 1.5 s and NoMovesDialoge_False
                // closes it 1.5 s later and starts the next turn, about 3 s in all.
                Invoke("NoMoveDialogeTrue", 1.5f);
            }
        }
    }

    void NoMoveDialogeTrue()
    {
        noMovesDialogeBox.SetActive(true);
        Invoke("NoMovesDialoge_False", 1.5f);
    }

    void NoMovesDialoge_False()
    {
        noMovesDialogeBox.SetActive(false);
        // After the first turn StartTurn calls Turn_Switch, so a blocked player's turn passes to
        // the opponent here.
        GamePlayManager_Backgammon_Script.StartTurn();
    }

    public void Offlight_Deactivate_TopCheckers() {
        Offlight_Deactivate_Checkers(topCheckersList_forCurrentPlayer);
    }

    /// <summary>
    /// Starts from the top checker of each point and drops those that have no legal move when
    /// bearing off is allowed.
    /// </summary>
    List<GameObject> getBearOffChecker_FeasibleToMove(AppController_BackGammon.PlayerTurn Player, int[] Pr_DiceNoList) {
        topCheckersList_forCurrentPlayer = Pipe_PointsControllerScript.getTopChekcers_OnPipes(Player);

       
        // Walks backward so RemoveAt does not shift entries that have not been visited yet;
        // walking forward would skip the element after each removal.
        for (int _checker = topCheckersList_forCurrentPlayer.Count - 1; _checker >= 0; _checker--) {
            print("BearOffChecker Method --IsTopChecker_FeasibleToMove bool out of Condtion ::" + IsTopChecker_FeasibleToMove(topCheckersList_forCurrentPlayer[_checker], Pr_DiceNoList, true));

            if (!IsTopChecker_FeasibleToMove(topCheckersList_forCurrentPlayer[_checker], Pr_DiceNoList, true)) {
                print("BearOffChecker Method --IsTopChecker_FeasibleToMove bool IN  Condtion ::" + IsTopChecker_FeasibleToMove(topCheckersList_forCurrentPlayer[_checker], Pr_DiceNoList, true));

                topCheckersList_forCurrentPlayer.RemoveAt(_checker);
            }
            else { }
        }

      
        return topCheckersList_forCurrentPlayer;
    }

    List<GameObject> getKilledChecker_FeasibleToMove(AppController_BackGammon.PlayerTurn Player, int[] Pr_DiceNoList) {
        List<GameObject> killedCheckerList = new List<GameObject>();
        // Only the first captured checker is tested and offered, so at most one bar checker is
        // highlighted at a time.
        if (IsTopChecker_FeasibleToMove(GetAll_KilledChecker(Player)[0], Pr_DiceNoList, false))
        {
            killedCheckerList.Add(GetAll_KilledChecker(Player)[0]);
        }
        topCheckersList_forCurrentPlayer = killedCheckerList;
        
        return killedCheckerList;
    }

    List<GameObject> getTopChecker_FeasibleToMove(AppController_BackGammon.PlayerTurn Player, int[] Pr_DiceNoList) {
        topCheckersList_forCurrentPlayer = Pipe_PointsControllerScript.getTopChekcers_OnPipes(Player);

        // Same backward removal as the bear-off version, with bearing off not allowed.
        for (int _checker = topCheckersList_forCurrentPlayer.Count - 1; _checker >= 0; _checker--) {
            if (!IsTopChecker_FeasibleToMove(topCheckersList_forCurrentPlayer[_checker], Pr_DiceNoList, false)) {
                topCheckersList_forCurrentPlayer.RemoveAt(_checker);
            }
        }

        
        return topCheckersList_forCurrentPlayer;
    }

    public void Highlight_Activate_Checkers(List<GameObject> Pr_Checkers) {
        foreach (GameObject item in Pr_Checkers)
        {
            item.GetComponent<Checker>().HighLight_Activate_Checker();
        }

        // Remembered so GetTopHightLight_CheckerList returns the set that is currently selectable.
        TopHighLightCheckerList = Pr_Checkers;

        // On the AI's turn the move is played automatically after the half-second wait in
        // FindAI_CheckerMove.
        if (GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn() == AppController_BackGammon.PlayerTurn.AI)
        {
            StartCoroutine(FindAI_CheckerMove(Pr_Checkers));
        }
    }

    IEnumerator FindAI_CheckerMove(List<GameObject> Pr_Checkers)
    {
        yield return new WaitForSeconds(0.5F);
        FindAI_CheckerToMove(Pr_Checkers);
    }


    /// <summary>
    /// The chosen checker is clicked before the destination list is read, because
    /// GetDestinationPipesList is fetched only after that click. Bearing off into bearoffPlayer2 is
    /// preferred whenever it is in the list.
    /// </summary>
    void FindAI_CheckerToMove(List<GameObject> Pr_Checkers)
    {
        GameObject _selectedDestinationPipe = null;

        int _randomChecker = Random.Range(0, Pr_Checkers.Count);
        GameObject _checkerForAi = Pr_Checkers[_randomChecker];
        _checkerForAi.GetComponent<Checker>().ClickChecker();


        List<GameObject> _destinationPipes = Pipe_PointsControllerScript.GetDestinationPipesList();
        foreach (GameObject item in _destinationPipes)
        {
            if (item == bearoffPlayer2)
            {
                _selectedDestinationPipe = item;
            }
        }

        // Unless bearoffPlayer2 was found, a destination is picked uniformly at random; for three
        // entries Random.Range(0, 3) yields index 0, 1 or 2.
        if (_selectedDestinationPipe != bearoffPlayer2)
        {
            _selectedDestinationPipe = _destinationPipes[Random.Range(0, _destinationPipes.Count)];
        }

        _selectedDestinationPipe.GetComponent<Point_Pipes>().Clicked_Points();
    }

    void FindAI_CheckerToMove(GameObject Pr_Checker)
    {
        Pr_Checker.GetComponent<Checker>().ClickChecker();

        List<GameObject> _destinationPipes = Pipe_PointsControllerScript.GetDestinationPipesList();

        GameObject _selectedDestinationPipe = _destinationPipes[Random.Range(0, _destinationPipes.Count)];
        
        print("Find Ai Pipe  :: " + _selectedDestinationPipe.name + " ");

            _selectedDestinationPipe.GetComponent<Point_Pipes>().Clicked_Points();
    }

    public List<GameObject> GetTopHightLight_CheckerList() {
        return TopHighLightCheckerList;
    }

    void Highlight_Activate_Checkers(GameObject Pr_Checker)
    {
        Pr_Checker.GetComponent<Checker>().HighLight_Activate_Checker();

        print("HIGHLIGHT & ACTIVATE :: " + Pr_Checker.name + " - ");

         

        if (GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn() == AppController_BackGammon.PlayerTurn.AI)
        {
            FindAI_CheckerToMove(Pr_Checker);
        }
    }

    void Offlight_Deactivate_Checkers(List<GameObject> Pr_Checkers) {
        foreach (GameObject item in Pr_Checkers) {
            item.GetComponent<Checker>().OffLight_Deactivate_Checker();
        }
    }

    /// <summary>
    /// The capturing player is passed in, so the captured checker goes to the opponent's list: a
    /// PLAYER_1 capture fills KILLEDCHECKER_OFPLAYER2, and any other turn fills
    /// KILLEDCHECKER_OFPLAYER1.
    /// </summary>
    public void KilledChecker(AppController_BackGammon.PlayerTurn Player,GameObject checker_Killed) {
        if (Player == AppController_BackGammon.PlayerTurn.PLAYER_1) {
            KILLEDCHECKER_OFPLAYER2.Add(checker_Killed);
        }
        else {
            KILLEDCHECKER_OFPLAYER1.Add(checker_Killed);
        }
    }

    /// <summary>
    /// Removes from both lists so the caller need not say whose checker re-entered; List.Remove
    /// returns false for the list that lacks it.
    /// </summary>
    public void UnLockCheckerAndClearFromList(GameObject checkerUnLocked) {
        KILLEDCHECKER_OFPLAYER2.Remove(checkerUnLocked);
        KILLEDCHECKER_OFPLAYER1.Remove(checkerUnLocked);
    }

    void Alive_Checkers(AppController_BackGammon.PlayerTurn Player, GameObject Pr_checker) {
        if (Player == AppController_BackGammon.PlayerTurn.PLAYER_1) {
            PLAYER1_IN_GAME_CHECKERS.Add(Pr_checker);
        }
        else {
            PLAYER2_IN_GAME_CHECKERS.Add(Pr_checker);
        }
    }

    /// <summary>
    /// Any turn other than PLAYER_1, AI included, maps to player 2's list.
    /// </summary>
    List<GameObject> GetAll_KilledChecker(AppController_BackGammon.PlayerTurn Player) {
        if (Player == AppController_BackGammon.PlayerTurn.PLAYER_1) {
            return KILLEDCHECKER_OFPLAYER1;
        }
        else {
            return KILLEDCHECKER_OFPLAYER2;
        }
    }

    /// <summary>
    /// True only at a count of exactly 15, the full set for one side.
    /// </summary>
    bool IsAllCheckerIn_HomeBoard(AppController_BackGammon.PlayerTurn Player) {
        bool _isAllHomeBoardPath = false;
        if (Pipe_PointsControllerScript.getCheckerCount_OnHomeBoardPipes(Player) == 15) {
            _isAllHomeBoardPath = true;
        }
        else {
            _isAllHomeBoardPath = false;
        }

        return _isAllHomeBoardPath;
    }

    /// <summary>
    /// Tries each dice combination from the dice controller and returns true at the first one whose
    /// destination exists and accepts this checker. With no dice yet, the default array of four
    /// zeros is tried instead.
    /// </summary>
    bool IsTopChecker_FeasibleToMove(GameObject Pr_TopChecker, int[] Pr_DiceNoList,bool canBearOff) {
        bool _IsFeasibleToMove = false;
        

        int _fromPipeNo = Pr_TopChecker.GetComponent<Checker>().getPipeNo(Pr_TopChecker);
        int[] _DiceCombinations = new int[4];
        if (Pr_DiceNoList != null) {
            _DiceCombinations = RollTheDice_ControllerScript.getDiceNumber_Combination(Pr_DiceNoList);
        }

        foreach (int _diceValue in _DiceCombinations) {
            GameObject _toPipeLocation = Pipe_PointsControllerScript.GetDestination_Pipe(_fromPipeNo, _diceValue, Pr_TopChecker,canBearOff);

            if (_toPipeLocation != null) {

                // Later combinations are tried only while this stays false, so the loop ends at
                // the first accepted destination.
                _IsFeasibleToMove = Pipe_PointsControllerScript.IsCheckerPlaceableOnPipe(_toPipeLocation, Pr_TopChecker);

                if (_IsFeasibleToMove) {
                    break;
                }
            }
        }

        return _IsFeasibleToMove;
    }

    void DialogOPenSound()
    {
        // Assigns the dialog clip to the AudioSource on the scene object named MySounds, and only
        // when music is on.
        if (AppController_BackGammon.isMusic)
        {
            GameObject myExternalSound = GameObject.Find("MySounds");
            myExternalSound.GetComponent<AudioSource>().clip = DialoOpenSound;
        }
    }
}
