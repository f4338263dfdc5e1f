/*
 * Maps a checker's board index and a die value to a target point or a bear-off tray, checks
 * whether the checker may land there, and highlights the points the selected checker can reach.
 * The direction of travel comes from the checker's tag and the global board direction: one side
 * counts up through 0..23 and the other counts down, with -1 and 24 as the off-board positions
 * past each end. HighLightActivatePipes_WRT_Checker drives the flow. It expands the dice, collects
 * the placeable targets through GetDestination_Pipe and IsCheckerPlaceableOnPipe, stores them in
 * destinationPipes, and switches their highlight on. Offlight_Deactivate_SelectedPoints later
 * switches off that same stored list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pipe_PointsController : MonoBehaviour
{

    /// <summary>
    /// Indexed directly by the computed destination number, so element i must be the point whose id
    /// is i, for i from 0 to 23.
    /// </summary>
    public GameObject[] all_Pipes;
    /// <summary>
    /// Home-board points whose stacks are counted when testing whether every checker is home before
    /// bearing off.
    /// </summary>
    public List<GameObject> homeBoardPipes_player1;
    public List<GameObject> homeBoardPipes_player2;
    public GameObject DiceController;
    public GameObject player1BearOffBoard;
    public GameObject player2BearOffBoard;
    /// <summary>
    /// The list most recently highlighted, kept so the same points can be switched off later; it
    /// stays null until the first highlight, which Offlight_Deactivate_Points allows.
    /// </summary>
    private List<GameObject> highlight_Activated_PipePointsList;
    public GamePlayManager_Backgammon GamePlayManager_Backgammon_Script;
    private RollTheDice_Controller RollTheDice_ControllerScript;
    public AudioClip PipeClick_Sound;
    /// <summary>
    /// Holds the same list object as highlight_Activated_PipePointsList after a highlight, and is
    /// handed out by GetDestinationPipesList.
    /// </summary>
    private List<GameObject> destinationPipes;
    // Use this for initialization
    void Awake()
    {
        // DiceController must be assigned in the inspector and carry a RollTheDice_Controller, or
        // later highlighting fails.
        RollTheDice_ControllerScript = DiceController.GetComponent<RollTheDice_Controller>();
    }

    // ----- code to work bearoff and check available ----

    public GameObject GetDestination_Pipe(int Pr_currentPipeId, int Pr_diceNumber, GameObject checker)
    {
        int destPipeNumber = 0;

        // PLAYER_1 adds the die when the board is anticlockwise and subtracts it when clockwise;
        // the other tag does the reverse. Example: PLAYER_1, anticlockwise, from 20 with a 5 gives
        // 25, which is clamped to 24.
        if (checker.tag == "PLAYER_1")
        {

            if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
            {

                destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
                if (destPipeNumber > 23)
                {
                    destPipeNumber = 24;
                }
            }
            else//Clockwise
            {

                destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
                if (destPipeNumber < 0)
                {
                    destPipeNumber = -1;
                }
            }


        }
        else if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
        {
            // Example: the other tag on an anticlockwise board, from 3 with a 5, gives -2, which
            // is clamped to -1.
            destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
            if (destPipeNumber < 0)
            {
                destPipeNumber = -1;
            }
        }
        else
        {

            destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
            if (destPipeNumber > 23)
            {
                destPipeNumber = 24;
            }

        }

        // Either end gives the tray of the checker's owner, by its tag. The count is taken for the
        // current turn, not for the checker's owner.
        if (destPipeNumber == -1)//bearoff postion
        {
            if (getCheckerCount_OnHomeBoardPipes(GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn()) == 15)
            {
                return checker.tag == "PLAYER_1" ? player1BearOffBoard : player2BearOffBoard;
            }
            else
            {
                return null;
            }
        }
        if (destPipeNumber == 24)
        {
            if (getCheckerCount_OnHomeBoardPipes(GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn()) == 15)
            {
                return checker.tag == "PLAYER_1" ? player1BearOffBoard : player2BearOffBoard;
            }
            else
            {
                return null;
            }
        }
        // Only 0..23 can reach here, because both overshoots returned above.
        return all_Pipes[destPipeNumber]; // Direct gameobject from Array


    }

    //-------Code to find out destination pipe from bearoffboard

    public GameObject GetDestination_PipesList(int Pr_currentPipeId, int Pr_diceNumber, GameObject checker)
    {
        // Unlike GetDestination_Pipe, an overshoot here returns the owner's tray without the
        // 15-checker test, so the caller must decide whether bearing off is allowed.
        int destPipeNumber = 0;
        if (checker.tag == "PLAYER_1")
        {

            if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
            {

                destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
                if (destPipeNumber > 23)
                {
                    destPipeNumber = -1;//set -1 for bear off postion
                }
            }
            else//Clockwise
            {

                destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
                if (destPipeNumber < 0)
                {
                    destPipeNumber = -1;//set -1 for bear off postion
                }
            }


        }
        else if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
        {
            destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
            if (destPipeNumber < 0)
            {
                destPipeNumber = -1;//set -1 for bear off postion
            }
        }
        else
        {

            destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
            if (destPipeNumber > 23)
            {
                destPipeNumber = -1;//set -1 for bear off postion
            }

        }

      

        // Every overshoot was already set to -1, so the tray is the checker owner's and the > 23
        // branch below is never reached.
        if (destPipeNumber < 0)
        {
            return checker.tag == "PLAYER_1" ? player1BearOffBoard : player2BearOffBoard;
        }
        if (destPipeNumber > 23)
        {
            return player1BearOffBoard;
        }

        return all_Pipes[destPipeNumber]; // Direct gameobject from Array


    }



    /// <summary>
    /// This overload lets the caller pass the bear-off permission directly instead of counting
    /// checkers. Either end's overshoot collapses to -1.
    /// </summary>
    public GameObject GetDestination_Pipe(int Pr_currentPipeId, int Pr_diceNumber, GameObject checker, bool canBearOff)
    {
        int destPipeNumber = 0;
        if (checker.tag == "PLAYER_1")
        {

            if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
            {

				destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
                if (destPipeNumber > 23)
                {
                    destPipeNumber = -1;//set -1 for bear off postion
                }
            }
            else//Clockwise
            {

                destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
                if (destPipeNumber < 0)
                {
                    destPipeNumber = -1;//set -1 for bear off postion
                }
            }


        }
        else if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
        {
			destPipeNumber = Pr_currentPipeId - Pr_diceNumber;
            if (destPipeNumber < 0)
            {
                destPipeNumber = -1;//set -1 for bear off postion
            }
        }
        else
        {

			destPipeNumber = Pr_currentPipeId + Pr_diceNumber;
            if (destPipeNumber > 23)
            {
                destPipeNumber = -1;//set -1 for bear off postion
            }

        }

        if (destPipeNumber == -1)//bearoff postion
        {
            if (canBearOff)
            {
                print("Pipe Controller Canbeaoff condition in getdestinationPipe");
                if (checker.tag == "PLAYER_1")
                {
                    return player1BearOffBoard;
                }
                else
                {
                    return player2BearOffBoard;
                }

            }
            else
            {
                return null;
            }
        }
        else
        {
            return all_Pipes[destPipeNumber]; // Direct gameobject from Array


        }
    }

    //---- Code to check postion is placeable or availble to move checker

	public bool IsCheckerPlaceableOnPipe(GameObject Pr_destinationPipe, GameObject Pr_topChecker)
	{
		// Returns false for a null destination. It returns true for an empty point, for a point
		// whose first child has the mover's tag, for a single opposing checker, and for either
		// bear-off tray. Example: two opposing checkers on an ordinary point reach the tray tag
		// tests and fail.
		bool canPlaceChecker = false;
		if (Pr_destinationPipe != null)
		{
			if (Pr_destinationPipe.transform.childCount <= 0)
			{

				canPlaceChecker = true;

			}
			else if (Pr_destinationPipe.transform.GetChild(0).gameObject.tag == Pr_topChecker.tag)
			{
				canPlaceChecker = true;

			}
			else if (Pr_destinationPipe.transform.childCount == 1 && Pr_destinationPipe.transform.GetChild(0).gameObject.tag != Pr_topChecker.tag)
			{
				canPlaceChecker = true;

			}
			else if (Pr_destinationPipe.tag == "BEAROFF_1")
			{
				canPlaceChecker = true;

			}
			else if (Pr_destinationPipe.tag == "BEAROFF_2")
			{
				canPlaceChecker = true;

			}
		}
		return canPlaceChecker;

	}


	//------------ Code to high light You can any move checker/ get destination Node associated with you checker .Check checker counts on Player1 and PLayer2
	//--- Work in Probability

	public int getCheckerCount_OnHomeBoardPipes(AppController_BackGammon.PlayerTurn player)
	{
		// Adds up the stacks on the player's home points whose top checker belongs to the player.
		// The sum reaches 15 only when every checker is home or already off.
		int checkerCount = 0;
		List<GameObject> homeBoardPipes_byPlayerTurn = getHomeBoardPipes(player);
		foreach (GameObject pipe in homeBoardPipes_byPlayerTurn)
		{
			Point_Pipes pointPipe = pipe.GetComponent<Point_Pipes>();
			if (pointPipe.GetCheckersStackCount() > 0)
			{
				// The tag is compared with the enum member's name, so the PlayerTurn names must
				// match the checker tags.
				if (pointPipe.GetTopChecker().tag == player.ToString())
				{
					checkerCount = checkerCount + pointPipe.GetCheckersStackCount();
				}
				else
				{

					// For a turn named AI, any stack topped by something other than PLAYER_1 also
					// counts.
					if ("AI" == player.ToString() && pointPipe.GetTopChecker().tag != "PLAYER_1")
					{
						checkerCount = checkerCount + pointPipe.GetCheckersStackCount();

					}
				}
			}
		}

		// The tray added is chosen by the current turn, not by the player argument.
		if (GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn() == AppController_BackGammon.PlayerTurn.PLAYER_1)
		{
			checkerCount += player1BearOffBoard.transform.childCount;
		}
		else
		{
			checkerCount += player2BearOffBoard.transform.childCount;
		}

		return checkerCount;
	}


	//---- code to identify count of checker on each pipe .How many checkers are currently present on board .

	public List<GameObject> getTopChekcers_OnPipes(AppController_BackGammon.PlayerTurn player)
	{

		// Returns one top checker per owned point, in all_Pipes order.
		List<GameObject> pipesWithCheckerStack = GetAllPipeWithCheckers_ForPlayer(player);
		List<GameObject> topCheckersInStack = new List<GameObject>();
		foreach (GameObject pipe in pipesWithCheckerStack)
		{
			Point_Pipes pointPipe = pipe.GetComponent<Point_Pipes>();
			topCheckersInStack.Add(pointPipe.GetTopChecker());
		}
		return topCheckersInStack;
	}

    //------Code to High light Pipes with help Destination Frind (Active Postioning from 1-asHomeBoard) OR InActive postition as Home Board
    // PlayerTurn And Pipe position is Focus 
    
	public void HighLightActivatePipes_WRT_Checker(GameObject Pr_CurrentChecker, int[] Pr_DiceNosCombination)
	{
        // The checker's parent is where it sits now; if that holder has no Point_Pipes component,
        // the start index comes from GetStartingPointNumber.
        GameObject CurrentPipe = Pr_CurrentChecker.transform.parent.gameObject;
		int[] diceNosCombintation = new int[4];
		if (Pr_DiceNosCombination != null)
		{
			// The dice controller's returned array replaces the default of four zeros.
			diceNosCombintation = RollTheDice_ControllerScript.getDiceNumber_Combination(Pr_DiceNosCombination);
		}
		// With no dice rolled the combination stays four zeros, which the callee skips.
		destinationPipes = GetListOf_PlaceableDestinationPipes_WRT_DiceCombination(CurrentPipe, diceNosCombintation, Pr_CurrentChecker);

        // Highlighting also records the list, so the matching deactivation needs no arguments.
        HighLightActivate_Points(destinationPipes);

	}

	public void Offlight_Deactivate_SelectedPoints()
	{
		Offlight_Deactivate_Points(highlight_Activated_PipePointsList);
	}

	public List<GameObject> GetDestinationPipesList()
	{
		return destinationPipes;
	}
    

	private void HighLightActivate_Points(List<GameObject> Pr_Points)
	{
		highlight_Activated_PipePointsList = Pr_Points;
		foreach (GameObject point in Pr_Points)
		{
			point.transform.GetComponent<Point_Pipes>().HighLight_Activate_Pointer();
		}
	}

	private void Offlight_Deactivate_Points(List<GameObject> Pr_Points)
	{
		if (Pr_Points != null)
		{
			foreach (GameObject point in Pr_Points)
			{
				point.GetComponent<Point_Pipes>().OffLight_Deactivate_Pointer();
			}
		}
	}

	private List<GameObject> getHomeBoardPipes(AppController_BackGammon.PlayerTurn player)
	{
		// Every turn other than PLAYER_1, including an AI turn, uses the second player's home
		// points.
		if (player == AppController_BackGammon.PlayerTurn.PLAYER_1)
		{
			return homeBoardPipes_player1;
		}
		else
		{
			return homeBoardPipes_player2;
		}
	}

	/// <summary>
	/// Ownership is decided by the top checker only: a PLAYER_1 top belongs to the PLAYER_1 turn,
	/// and any other tag belongs to every other turn.
	/// </summary>
	private List<GameObject> GetAllPipeWithCheckers_ForPlayer(AppController_BackGammon.PlayerTurn playerTurn)
	{
		List<GameObject> listAllPipswithChcker = new List<GameObject>();
		foreach (GameObject pipe in all_Pipes)
		{
			Point_Pipes pointPipe = pipe.GetComponent<Point_Pipes>();
			if (pointPipe.GetCheckersStackCount() > 0)
			{

				if (pointPipe.GetTopChecker().tag == "PLAYER_1")
				{
					if (playerTurn == AppController_BackGammon.PlayerTurn.PLAYER_1)
					{
						listAllPipswithChcker.Add(pipe);
					}
				}
				else
				{
					if (playerTurn != AppController_BackGammon.PlayerTurn.PLAYER_1)
					{
						listAllPipswithChcker.Add(pipe);
					}
				}
			}
		}

		return listAllPipswithChcker;
	}


	private List<GameObject> GetListOf_PlaceableDestinationPipes_WRT_DiceCombination(GameObject Pr_CurrenPipe, int[] Pr_DiceNosCombination, GameObject Pr_Checker)
	{
		int currentPipeID = 0;

		List<GameObject> listOf_AccessablePipes = new List<GameObject>();

		if (Pr_CurrenPipe.GetComponent<Point_Pipes>())
		{
			// On a board point the pipe id is the start index; otherwise the checker is entering
			// and starts one step outside the board.
			currentPipeID = Pr_CurrenPipe.GetComponent<Point_Pipes>().Getpipe_Id();
		}
		else
		{
			currentPipeID = GetStartingPointNumber(Pr_Checker);
		}
		// Each die is tried alone from the same start, not chained. Equal values reach the same
		// target, which is then added again with the same diceIndexID.
		foreach (int dice in Pr_DiceNosCombination)
		{
			if (dice != 0)
			{
				GameObject destinationPipe = GetDestination_Pipe(currentPipeID, dice, Pr_Checker);
				if (destinationPipe != null)
				{
					if (IsCheckerPlaceableOnPipe(destinationPipe, Pr_Checker))
					{
						if ((destinationPipe.tag != "BEAROFF_1") || (destinationPipe.tag != "BEAROFF_2"))
						{
							// Records which die reaches this point, so clicking it later removes
							// that die value.
							destinationPipe.GetComponent<Point_Pipes>().diceIndexID = dice;
							listOf_AccessablePipes.Add(destinationPipe);
							continue;
						}
					}
					if (destinationPipe.tag == "BEAROFF_1")
					{
						if(getCheckerCount_OnHomeBoardPipes(GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn()) == 15)
						{
						destinationPipe.GetComponent<Point_Pipes>().diceIndexID = dice;
						listOf_AccessablePipes.Add(destinationPipe);
						}
					}
					else if (destinationPipe.tag == "BEAROFF_2")
					{
						if(getCheckerCount_OnHomeBoardPipes(GamePlayManager_Backgammon_Script.GetCurrentPlayerTurn()) == 15)
						{
						destinationPipe.GetComponent<Point_Pipes>().diceIndexID = dice;
						listOf_AccessablePipes.Add(destinationPipe);
						}
					}
				}
			}
		}


		return listOf_AccessablePipes;

	}


	/// <summary>
	/// Returns the off-board index just before the player's first point, so start plus die gives
	/// the entry point. Example: PLAYER_1 on an anticlockwise board gives -1, and -1 + 3 lands on
	/// index 2.
	/// </summary>
	public int GetStartingPointNumber(GameObject pr_Checker)
	{
		int startPipeNumber = 0;

		if (pr_Checker.tag == "PLAYER_1")
		{

			if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
			{

				startPipeNumber = -1;
			}
			else
			{
				startPipeNumber = 24;
			}

		}
		else
		{
			if (AppController_BackGammon.boardDirection == AppController_BackGammon.CheckerOrientation.AntiClockWise)
			{
				startPipeNumber = 24;
			}
			else
			{
				startPipeNumber = -1;
			}

		}
		return startPipeNumber;
	}
}
