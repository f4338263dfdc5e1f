/*
 * Represents one board point whose checkers are its child transforms, so the child count is the
 * stack size and the last child is the top checker. Awake caches the controllers, reads the
 * numeric id from the object name, and sets the count above which a number label shows. Clicking a
 * highlighted point switches off all highlights, moves the selected checker here, and removes the
 * die value that Pipe_PointsController wrote into diceIndexID. Checkers one to four get their own
 * slot from checkerLocalPosArry; from the fifth on, every checker shares the fifth slot and the
 * top checker shows the stack count.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Point_Pipes : MonoBehaviour
{

	[Header("Controller_obj")]
	public GameObject checkerControllerObj;
	public GameObject pipeController;
	// Input/Output pass objects
	public GameObject GamPlayerManagerObj;

	[Header("vector3")]
	public Vector3[] checkerLocalPosArry;
	private int PointPipe_Id;
	/// <summary>
	/// Written by Pipe_PointsController while gathering targets, and read when this point is
	/// clicked.
	/// </summary>
	public int diceIndexID;
	private int checkerNumberIndexOnPipe;
	public bool isPointActivate;
    private CheckerController CheckerControllerScript;
    private Pipe_PointsController Pipe_PointsControllerScript;
    private GamePlayManager_Backgammon GamePlayManager_BackgammonScript;
    private int TURNCOUNER;
    // Use this for initialization
    void Awake()
    {
        //Function loads reference no:
        CheckerControllerScript = checkerControllerObj.GetComponent<CheckerController>();
        Pipe_PointsControllerScript = pipeController.GetComponent<Pipe_PointsController>();
        GamePlayManager_BackgammonScript = GamPlayerManagerObj.GetComponent<GamePlayManager_Backgammon>();
        ConverGameObjectName_IntoId();
        // Stacks taller than five show a count label on the top checker.
        checkerNumberIndexOnPipe = 5;
    }

    ////// ------------- Callled When Bar need to Assign space for entering checker
	public Vector3 GetDestinationPositionForComingChecker_OnPipe()
	{

		Vector3 destinationPosition;
		int childCount = this.transform.childCount;
        if (childCount < 5)
        {
			// The incoming checker is expected to be a child already, so childCount - 1 is its
			// slot. Example: 3 children gives index 2, and 7 children gives index 4.
			destinationPosition = checkerLocalPosArry[childCount - 1];
        }
		else
		{
			destinationPosition = checkerLocalPosArry[4];
		}

		CheckerChild_IndexNumberOnPipe();
        return destinationPosition;
    }

    //----------------------End Bar  Control

	//---------------- Clickable Points Controller ; Highlight and De-Highlight

	public void HighLight_Activate_Pointer()
	{
		isPointActivate = true;
		// The image turns on only in Screen mode, but OffLight_Deactivate_Pointer always turns it
		// off.
		if (AppController_BackGammon.ShowLegal_Moves == AppController_BackGammon.LegalMoveHighlightType.Screen)
		{
			gameObject.GetComponent<Image>().enabled = true;
		}
		if (AppController_BackGammon.FlashLegal_Move == AppController_BackGammon.LegalMoveFlashType.Dynamic)
		{
			if (GetComponent<Animator>())
			{
				gameObject.GetComponent<Animator>().enabled = true;
			}
		}
	}

	public void OffLight_Deactivate_Pointer()
	{
		isPointActivate = false;
		gameObject.GetComponent<Image>().enabled = false;
		if (GetComponent<Animator>())
		{
			gameObject.GetComponent<Animator>().enabled = false;
		}
	}

	public GameObject GetTopChecker()
	{
		int childCount = this.transform.childCount;
		// The top is the last child; callers check GetCheckersStackCount first because an empty
		// point has no child to return.
		return this.transform.GetChild(childCount - 1).gameObject;
	}

	public int GetCheckersStackCount()
	{
		return this.transform.childCount;
	}


	//-----------  On clicking point increase the Counter for Points to checker and child Indication 
    
	public void Clicked_Points()
	{


		if (isPointActivate)
		{
			// The flag is cleared and every highlight switched off before the move, so a second
			// click cannot repeat it.
			isPointActivate = false;
            Pipe_PointsControllerScript.Offlight_Deactivate_SelectedPoints();
            AppController_BackGammon.selectedCheckertoMove.GetComponent<Checker>().MoveChecker_ToPipe(gameObject);
            GamePlayManager_BackgammonScript.RemoveDiceNumberUsed(diceIndexID);
			PipeClickSound();
		}
	}



	//-------------- Function Called When Checker need to sittle down on Pipes /Pipe - Update 

	public void initializeCheckerParameters(GameObject Pr_checker)
	{
		// The scale is reset because reparenting can change it; only the new top checker is
		// repositioned.
		Pr_checker.transform.SetParent(this.transform);
		Pr_checker.transform.localScale = new Vector3(1, 1, 1);
		UpdatePositionOfTopCheckersOnPipe();
	}

	public void ShiftCheckerOnpipes(GameObject Pr_checker)
	{
		// The old stack is popped only when the current parent is tagged Point_Pipes, and the pop
		// takes the top child, so Pr_checker is expected to be that top. AddCheckerToPipe only
		// reparents and does not position the checker.
		GameObject currentPipe = Pr_checker.transform.parent.gameObject;
		if (currentPipe.tag == "Point_Pipes")
		{
			currentPipe.GetComponent<Point_Pipes>().RemoveTopCheckerFromPipe();
		}

		AddCheckerToPipe(Pr_checker);
	}



	//--- Getter Function 


	public int Getpipe_Id()
	{
		return PointPipe_Id;
	}


    //----- Private Method ---Work On ID display Text over a Pipeid is +5

    private void CheckerChild_IndexNumberOnPipe()
    {
        // Example: with 7 children the top checker's label reads 7, in white for PLAYER_1 and
        // black otherwise; with 5 or fewer the label is cleared. The label is the checker's first
        // child and needs a Text component.
        if (transform.childCount > checkerNumberIndexOnPipe)
        {
            if (transform.GetChild(transform.childCount - 1).gameObject.tag == "PLAYER_1")
            {
                transform.GetChild(transform.childCount - 1).GetChild(0).GetComponent<Text>().color = Color.white;
            }
            else
            {
                transform.GetChild(transform.childCount - 1).GetChild(0).GetComponent<Text>().color = Color.black;
            }
            
            transform.GetChild(transform.childCount - 1).GetChild(0).GetComponent<Text>().text = transform.childCount.ToString();
        }
        else
        {
            transform.GetChild(transform.childCount - 1).GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }

    private void ConverGameObjectName_IntoId()
	{
		string pipename = transform.gameObject.name;
		// Splits on runs of non-digits and keeps the last run that parses. Example: "Pipe12"
		// splits into "" and "12", giving 12. A name with no digits leaves the id at 0.
		string[] number = Regex.Split(pipename, @"\D+");
		foreach (string value in number)
		{
			int i;
			if (int.TryParse(value, out i))
			{
				PointPipe_Id = i;
			}
		}
	}

	private void UpdatePositionOfTopCheckersOnPipe()
	{
		int childCount = this.transform.childCount;
		if (childCount != 0)
		{
			GameObject topChecker = this.transform.GetChild(childCount - 1).gameObject;
			if (childCount < 5)
			{
				topChecker.transform.localPosition = checkerLocalPosArry[childCount - 1];
			}
			else
			{
				topChecker.transform.localPosition = checkerLocalPosArry[4];
			}
		}
	}


	public void AddCheckerToPipe(GameObject Pr_checker)
	{
		Pr_checker.transform.SetParent(this.transform);
	}

	public void RemoveTopCheckerFromPipe()
	{
		int childCount = this.transform.childCount;
		GameObject topChecker = this.transform.GetChild(childCount - 1).gameObject;
		// Assigning parent keeps the world position, so the checker stays in place at the scene
		// root until it is reparented.
		topChecker.transform.parent = null;

	}

    private void PipeClickSound()
    {
        if (AppController_BackGammon.isMusic)
        {
            GameObject myExternalSound;
            // Looks up the object named MySounds on every click; it must exist and carry an
            // AudioSource.
            myExternalSound = GameObject.Find("MySounds");
            myExternalSound.GetComponent<AudioSource>().clip = Pipe_PointsControllerScript.PipeClick_Sound;
            myExternalSound.GetComponent<AudioSource>().Play();
        }
    }
}
