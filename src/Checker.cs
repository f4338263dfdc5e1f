/*
 * Drives one backgammon checker on a UI board. It turns clicks into selection and pipe
 * highlighting, then animates the checker to a pipe, to a bar after a capture, or into a bear-off
 * tray, and hands control back to the game flow. Other scripts start a move by calling
 * MoveChecker_ToPipe, or by setting IsKilledCheckerFound or CanBearOff, and Update then advances
 * whichever flagged animation is active. When a pipe move ends, checkerReachedToPoint captures
 * opposing checkers on the new pipe, refreshes the bar layout, checks for a full tray of 15, and
 * either highlights movable checkers for the remaining dice or starts the next turn.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
public class Checker : MonoBehaviour
{
    /// <summary>
    /// Awake looks up all four controller references below by scene object name, which replaces any
    /// value set in the Inspector.
    /// </summary>
    [SerializeField]
    private CheckerController CheckerControllerScript;
    [SerializeField]
    private Pipe_PointsController Pipe_PointsControllerScript;
    [SerializeField]
    private GamePlayManager_Backgammon GamePlayManager_BackgammonScript;
    [SerializeField]
    private RollTheDice_Controller RollTheDice_ControllerScript;

    [SerializeField]
    public Sprite Highlighting_Sp;
    private GameObject highligter;


    /// <summary>
    /// Awake takes this from the digits in the object's name; see GameObjectNameTo_Id.
    /// </summary>
    public int checkers_Id;

    private int Playerid;

    private int pointCounter;

    /// <summary>
    /// The three animations share this progress value. It grows by deltaTime each frame, ends an
    /// animation once it passes 1, and is then reset to 0.
    /// </summary>
    private float MoveTimer;
    private float starttime;
    private Vector2 Startpos;
    /// <summary>
    /// MoveChecker_ToPipe sets this; while it is true, Update moves the checker toward
    /// checkerDestinationPosition.
    /// </summary>
    private bool flag_CanMove_Checkers;
    /// <summary>
    /// The capturing checker sets this on its victim; while it is true, the victim slides to its
    /// bar slot.
    /// </summary>
    public bool IsKilledCheckerFound;
    public bool isPawnDead;
    public bool Flage_isBearOff;
    private GameObject BarPlayer_1, BarPlayer_2;
    private GameObject BearOff_Player_1, BearOff_Player_2;

    /// <summary>
    /// Holds the bar for a captured checker, and the bear-off tray during a bear-off.
    /// </summary>
    private GameObject currentBar;
    private GameObject currentBearOffPoint;
    public bool CanBearOff;
    public Vector2 checkerDestinationPosition;
    bool isCheckerActivate;
    GameObject sound;
    /// <summary>
    /// A click arms this so the movement sound plays once at the start of the next animation
    /// instead of every frame.
    /// </summary>
    bool IsMovenOpenSound;
    /// <summary>
    /// GameObject.Find returns null for a missing name, so renaming DiceParent_Controller,
    /// CheckersController, PipeController, GamePlayManager or MySounds in the scene makes these
    /// GetComponent calls throw. The checker also needs a second child that serves as the
    /// highlighter.
    /// </summary>
    private void Awake()
    {
        GameObjectNameTo_Id();

        MoveTimer = 0f;
        RollTheDice_ControllerScript = GameObject.Find("DiceParent_Controller").GetComponent<RollTheDice_Controller>();
        CheckerControllerScript = GameObject.Find("CheckersController").GetComponent<CheckerController>();
        Pipe_PointsControllerScript = GameObject.Find("PipeController").GetComponent<Pipe_PointsController>();
        GamePlayManager_BackgammonScript = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager_Backgammon>();


        highligter = transform.GetChild(1).gameObject;
        highligter.SetActive(false);
        highligter.GetComponent<RectTransform>().sizeDelta = new Vector2(52, 51);
        highligter.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        sound = GameObject.Find("MySounds");
    }
    /// <summary>
    /// Runs all three animation steps every frame. Each step does nothing unless its own flag is
    /// set.
    /// </summary>
    void Update()
    {
        CheckerMovement_InUpdate();
        CheckerMoveToBarAfterKill_InUpdate();
        CheckerMoveToBearofPoint_InUpdate();
    }


    /// <summary>
    /// Makes the checker clickable, but the glow appears only when the helper option is ON. With
    /// help off, the checker can be selected without any mark.
    /// </summary>
    public void HighLight_Activate_Checker()
    {
        isCheckerActivate = true;
        if (AppController_BackGammon.ShowHep_Promoter == AppController_BackGammon.ShowHelper.ON)
        {
            highligter.SetActive(true);
            highligter.GetComponent<Animator>().enabled = true;
        }
    }
    public void OffLight_Deactivate_Checker()
    {
        isCheckerActivate = false;
        gameObject.GetComponent<Image>().color = Color.white;
        highligter.SetActive(false);
        
    }
    /// <summary>
    /// The pipe receives this checker before it is asked for the arrival position. Deactivating the
    /// checker here stops further clicks while it travels.
    /// </summary>
    public void MoveChecker_ToPipe(GameObject Pr_Pipe)
    {
        Pr_Pipe.GetComponent<Point_Pipes>().ShiftCheckerOnpipes(gameObject);
        checkerDestinationPosition = Pr_Pipe.GetComponent<Point_Pipes>().GetDestinationPositionForComingChecker_OnPipe();
        OffLight_Deactivate_Checker();
        flag_CanMove_Checkers = true;
    }
    /// <summary>
    /// Selection requires an earlier HighLight_Activate_Checker call. The bear-off branch is
    /// separate: it runs whenever CanBearOff is set, active or not, and clears CanBearOff so a
    /// second click cannot restart it.
    /// </summary>
    public void ClickChecker()
    {

        if (isCheckerActivate)
        {
             AppController_BackGammon.selectedCheckertoMove = gameObject;
            // Other top checkers lose their highlight first, so only this one appears selected.
            CheckerControllerScript.Offlight_Deactivate_TopCheckers();
            HighLight_Checker();
            Pipe_PointsControllerScript.HighLightActivatePipes_WRT_Checker(gameObject, GamePlayManager_BackgammonScript.GetCurrentDiceNumbers());
            ClcikCheckerSound();
            GamePlayManager_BackgammonScript.isAnyWhereClick = true;
            // Invoke finds the reset method by its name string, so renaming
            // isAnyWhereClickBoolFalseAterSomeTime would keep isAnyWhereClick from returning to
            // false after half a second.
            Invoke("isAnyWhereClickBoolFalseAterSomeTime", 0.5f);
        }
        if (CanBearOff)
        {
            Flage_isBearOff = true;
            CanBearOff = false;
        }

    }

    /// <summary>
    /// Returns the pipe id when the parent is tagged Point_Pipes. For any other parent, the pipe
    /// controller supplies a starting point number instead.
    /// </summary>
    public int getPipeNo(GameObject Pr_Checker)
    {
        if (Pr_Checker.transform.parent.gameObject.tag == "Point_Pipes")
        {
            return Pr_Checker.transform.parent.GetComponent<Point_Pipes>().Getpipe_Id();
        }
        else
        {
            
            return Pipe_PointsControllerScript.GetStartingPointNumber(Pr_Checker);
        }
    }
    void isAnyWhereClickBoolFalseAterSomeTime()
    {
        GamePlayManager_BackgammonScript.isAnyWhereClick= false;
    }
    private void HighLight_Checker()
    {

        highligter.SetActive(true);
        if (AppController_BackGammon.ShowHep_Promoter == AppController_BackGammon.ShowHelper.ON)
        {
            highligter.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Splits the name on runs of non-digits and keeps the last part that parses as an integer. For
    /// example, "Checker_3 (12)" splits into "", "3", "12", "" and gives 12. A name with no digits
    /// leaves checkers_Id unchanged.
    /// </summary>
    private void GameObjectNameTo_Id()
    {
        string name_toString = transform.gameObject.name;

        string[] storeIntergers = Regex.Split(name_toString, @"\D+");
        foreach (string value in storeIntergers)
        {
            int i;
            if (int.TryParse(value, out i))
            {
                checkers_Id = i;
            }
        }
    }
    /// <summary>
    /// Runs once when the pipe animation ends. Capture comes before the bar refresh, so a checker
    /// just sent to a bar is laid out with the others. Both steps come before the win check and the
    /// turn decision.
    /// </summary>
    private void checkerReachedToPoint()
    {
        isPawnDead = false;
        CheckerControllerScript.UnLockCheckerAndClearFromList(gameObject);
        KillOpponentIfCanBeKilled();
        BarChildPostionUpdateMethod();


        // A tray holding 15 checkers ends the game. In AI mode, PLAYER_1's tray shows the human as
        // winner.
        if (transform.parent.tag == "BEAROFF_1" && transform.parent.childCount == 15)
        {
            Debug.Log("GameOver");
            GamePlayManager_BackgammonScript.WiningDialoge.SetActive(true);
            if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.AI)
            {
                GamePlayManager_BackgammonScript.WiningMesg.text = "Congratulation";
                GamePlayManager_BackgammonScript.WiningText.text = "You Win!";
                // The key joins the turn enum's name, the mode name and "PW", so each player and
                // mode keeps its own counter, which is read, incremented and written back.
                PlayerPreManager.PlayerWiningKey = AppController_BackGammon.PlayerTurn.PLAYER_1 + AppController_BackGammon.PlayMode.AI.ToString() + "PW";
                PlayerPreManager.SetPlayerWiningValue(PlayerPreManager.GetPlayerWiningValue(PlayerPreManager.PlayerWiningKey) + 1);
            }
            else
            {
                GamePlayManager_BackgammonScript.WiningMesg.text = "Congratulation";
                GamePlayManager_BackgammonScript.WiningText.text = "Player 1 Win!";
                PlayerPreManager.PlayerWiningKey = AppController_BackGammon.PlayerTurn.PLAYER_1 + AppController_BackGammon.PlayMode.MULTI_PLAYER.ToString() + "PW";
                PlayerPreManager.SetPlayerWiningValue(PlayerPreManager.GetPlayerWiningValue(PlayerPreManager.PlayerWiningKey) + 1);
            }



            
            
        }

        else if (transform.parent.tag == "BEAROFF_2" && transform.parent.childCount == 15)
        {
            Debug.Log("GameOver");
            GamePlayManager_BackgammonScript.WiningDialoge.SetActive(true);
            if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.AI)
            {
                GamePlayManager_BackgammonScript.WiningMesg.text = "Game Over";
                GamePlayManager_BackgammonScript.WiningText.text = "You Lost!";
                PlayerPreManager.PlayerWiningKey = AppController_BackGammon.PlayerTurn.AI + AppController_BackGammon.PlayMode.AI.ToString() + "PW";
                
                PlayerPreManager.SetPlayerWiningValue(PlayerPreManager.GetPlayerWiningValue(PlayerPreManager.PlayerWiningKey) + 1);
            }
            else
            {
                GamePlayManager_BackgammonScript.WiningMesg.text = "Congratulation";
                GamePlayManager_BackgammonScript.WiningText.text = "Player 2 Win!";
                PlayerPreManager.PlayerWiningKey = AppController_BackGammon.PlayerTurn.PLAYER_2 + AppController_BackGammon.PlayMode.MULTI_PLAYER.ToString() + "PW";
                PlayerPreManager.SetPlayerWiningValue(PlayerPreManager.GetPlayerWiningValue(PlayerPreManager.PlayerWiningKey) + 1);
            }
            

        }
        else if (GamePlayManager_BackgammonScript.GetCurrentDiceNumbers().Length > 0 && Pipe_PointsControllerScript.getCheckerCount_OnHomeBoardPipes(GamePlayManager_BackgammonScript.GetCurrentPlayerTurn()) > 0)
        {
            CheckerControllerScript.HighLight_MoveableChecker(GamePlayManager_BackgammonScript.GetCurrentPlayerTurn(), GamePlayManager_BackgammonScript.GetCurrentDiceNumbers());
        }
        else
        {
            GamePlayManager_BackgammonScript.StartTurn();
        }
    }
    /// <summary>
    /// Runs after a bear-off: with dice left the player picks again, otherwise the next turn
    /// starts.
    /// </summary>
    void AfterBearOffMovement()
    {
        if ( GamePlayManager_BackgammonScript.GetCurrentDiceNumbers().Length > 0)
        {
            CheckerControllerScript.HighLight_MoveableChecker(GamePlayManager_BackgammonScript.GetCurrentPlayerTurn(), GamePlayManager_BackgammonScript.GetCurrentDiceNumbers());
        }
        else
        {
            GamePlayManager_BackgammonScript.StartTurn();
        }
    }
    /// <summary>
    /// Each frame lerps from the current position, not a fixed start, with a growing factor, so the
    /// checker eases in quickly. At 60 frames per second, MoveTimer rises about 0.017 per frame, so
    /// the move ends after roughly 60 frames and checkerReachedToPoint runs.
    /// </summary>
    void CheckerMovement_InUpdate()
    {
        if (flag_CanMove_Checkers)
        {
            if (MoveTimer <= 1)
            {
                MoveTimer += Time.deltaTime;
                gameObject.GetComponent<RectTransform>().localPosition = new Vector3
                        (
                           Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.x, checkerDestinationPosition.x, MoveTimer)
                           , Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.y, checkerDestinationPosition.y, MoveTimer), 0f);
                CheckerMovmentSound();
            }
            else
            {
                flag_CanMove_Checkers = false;
                MoveTimer = 0f;
                checkerReachedToPoint();
            }
        }
    }
    /// <summary>
    /// Uses the same easing as the pipe move, but for a captured checker heading to its bar. At the
    /// end it only sets isPawnDead and passes no control on.
    /// </summary>
    void CheckerMoveToBarAfterKill_InUpdate()
    {
        if (IsKilledCheckerFound)
        {
            if (MoveTimer <= 1)
            {
                MoveTimer += Time.deltaTime;
                gameObject.GetComponent<RectTransform>().localPosition = new Vector3
                        (
                           Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.x, checkerDestinationPosition.x, MoveTimer)
                           , Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.y, checkerDestinationPosition.y, MoveTimer), 0f);
                CheckerMovmentSound();
            }
            else
            {
                IsKilledCheckerFound = false;
                isPawnDead = true;
                MoveTimer = 0f;
            }
        }
    }
    /// <summary>
    /// While the flag is set, this reparents the checker to the tray every frame and eases it
    /// toward the tray's local origin, then calls AfterBearOffMovement.
    /// </summary>
    void CheckerMoveToBearofPoint_InUpdate()
    {
        if (Flage_isBearOff)
        {

            SetBearOffParent_WRP_PlayerTurn(GamePlayManager_BackgammonScript.GetCurrentPlayerTurn());

           if (MoveTimer <= 1)
            {
                MoveTimer += Time.deltaTime;
                gameObject.GetComponent<RectTransform>().localPosition = new Vector3
                        (
                           Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.x, 0, MoveTimer)
                           , Mathf.Lerp(gameObject.GetComponent<RectTransform>().localPosition.y, 0, MoveTimer), 0f);
                CheckerMovmentSound();
            }
            else
            {
                Flage_isBearOff = false;
                MoveTimer = 0f;
                AfterBearOffMovement();
            }
        }
    }
    /// <summary>
    /// PLAYER_1 uses BearOff_Player1; any other turn value uses BearOff_Player2.
    /// </summary>
    private void SetBearOffParent_WRP_PlayerTurn(AppController_BackGammon.PlayerTurn PlayerTurn)
    {
        BearOff_Player_1 = GameObject.Find("BearOff_Player1");
        BearOff_Player_2 = GameObject.Find("BearOff_Player2");
        if (PlayerTurn == AppController_BackGammon.PlayerTurn.PLAYER_1)
        {
            currentBar = BearOff_Player_1;
        }
        else
        {
            currentBar = BearOff_Player_2;
        }
        transform.parent = currentBar.transform;
    }
    /// <summary>
    /// Scans the other checkers on the pipe just reached. A sibling whose tag differs from this
    /// checker's belongs to the opponent; it is captured, counted for the current player, and sent
    /// toward a bar.
    /// </summary>
    private void KillOpponentIfCanBeKilled()
    {
        if (transform.parent.childCount > 1)
        {
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i) != gameObject)
                {
                    GameObject CheckerToBeKilled_GameObject = transform.parent.GetChild(i).gameObject;

                    if (transform.parent.GetChild(i).tag != gameObject.tag)
                    {   // the checker that arrives belongs to the current player, so the current player is the one who captures
                        CheckerControllerScript.KilledChecker(GamePlayManager_BackgammonScript.GetCurrentPlayerTurn(), transform.parent.GetChild(i).gameObject);
                        print("killed ");
                        Killed_CheckerSound();
                        
                        SetKillCheckerParent(i, CheckerToBeKilled_GameObject);

                        Vector3 ItemPos = transform.parent.GetComponent<Point_Pipes>().GetDestinationPositionForComingChecker_OnPipe();
                        transform.parent.GetChild(i).GetComponent<RectTransform>().localPosition = ItemPos;

                        // Starts the captured checker's own bar animation in its Update.
                        CheckerToBeKilled_GameObject.GetComponent<Checker>().IsKilledCheckerFound = true;
                        // Kill counters are keyed by turn name, mode name and "KC".
                        PlayerPreManager.PlayerKillCheckerKey = GamePlayManager_BackgammonScript.GetCurrentPlayerTurn() + AppController_BackGammon.gamePlayMode.ToString() + "KC";
                        PlayerPreManager.SetPlayerKillCheckerCounter(PlayerPreManager.GetPlayerKillCheckerCounter(PlayerPreManager.PlayerKillCheckerKey) + 1);
                        
                    }
                }

            }
        }

    }
    /// <summary>
    /// The captured checker goes to the opponent's bar: on PLAYER_1's turn it goes to Bar_Player2,
    /// otherwise to Bar_Player1. Its target is read from the bar's PosProvider after reparenting.
    /// </summary>
    private void SetKillCheckerParent(int CheckerParentCurrentchildIndex, GameObject CheckerToBeKilled)
    {
        BarPlayer_1 = GameObject.Find("Bar_Player1");
        BarPlayer_2 = GameObject.Find("Bar_Player2");
        if (GamePlayManager_BackgammonScript.GetCurrentPlayerTurn() == AppController_BackGammon.PlayerTurn.PLAYER_1)
        {
            CheckerToBeKilled.GetComponent<Checker>().currentBar = BarPlayer_2;
            
        }
        else
        {
            CheckerToBeKilled.GetComponent<Checker>().currentBar = BarPlayer_1;
        }
        CheckerToBeKilled.transform.parent = CheckerToBeKilled.GetComponent<Checker>().currentBar.transform;
        CheckerToBeKilled.GetComponent<Checker>().checkerDestinationPosition = CheckerToBeKilled.GetComponent<Checker>().currentBar.GetComponent<PosProvider>().GetLocalPostion();
        print(CheckerToBeKilled.GetComponent<Checker>().checkerDestinationPosition+":: Kil Checekr Pos :: "+ CheckerToBeKilled.GetComponent<Checker>().currentBar.transform.childCount);

    }
    /// <summary>
    /// If either bar holds any checker, both bars are laid out again.
    /// </summary>
    private void BarChildPostionUpdateMethod()
    {
        BarPlayer_1 = GameObject.Find("Bar_Player1");
        BarPlayer_2 = GameObject.Find("Bar_Player2");
        if (BarPlayer_1.transform.childCount > 0 || BarPlayer_2.transform.childCount > 0)
        {
            BarPlayer_1.GetComponent<PosProvider>().UpdateBarChildPostion();
            BarPlayer_2.GetComponent<PosProvider>().UpdateBarChildPostion();
        }
    }
    /// <summary>
    /// All sounds share the one AudioSource on MySounds, so each new clip replaces the one playing.
    /// </summary>
    void Killed_CheckerSound()
    {
        if (AppController_BackGammon.isMusic)
        {
            sound.GetComponent<AudioSource>().clip = CheckerControllerScript.KillChecker_Sound;
            sound.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Also arms the one-shot movement sound, even when music is off.
    /// </summary>
    void ClcikCheckerSound()
    {
        if (AppController_BackGammon.isMusic)
        {
            sound.GetComponent<AudioSource>().clip = CheckerControllerScript.CheckerClickSound;
            sound.GetComponent<AudioSource>().Play();
        }
        IsMovenOpenSound = true;
    }
    /// <summary>
    /// Plays only when a click has armed it, then disarms, so the per-frame calls during an
    /// animation produce a single sound.
    /// </summary>
    void CheckerMovmentSound()
    {
        if (AppController_BackGammon.isMusic)
        {
            if (IsMovenOpenSound)
            {
                sound.GetComponent<AudioSource>().clip = CheckerControllerScript.checkerMovmentSound;
                sound.GetComponent<AudioSource>().Play();
                IsMovenOpenSound = false;

            }

        }    
    }


}
