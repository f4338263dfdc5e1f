/*
 * Runs a two-dice roller for a backgammon game, which must be armed before it responds.
 * service_ON_forDice arms it and shows two blank dice. RollThe_Dice then starts the Animator, and
 * OnDiceRoll_AnimationEnd disarms it, draws the values and sends them to
 * GamePlayManager_Backgammon.afterDiceRolled. Each shown die carries its value in a DiceID
 * component, so DisAppearUsedDice can later hide dice one at a time as their values are used.
 * Children 0 and 1 are the main dice, and children 2 and 3 appear only for doubles.
 */
using UnityEngine;

public class RollTheDice_Controller : MonoBehaviour {

	public Sprite[]allDiceNumbers;
	public GameObject Gamplay_UIObj;
	public GameObject GP_ManagerObj;
	public GameObject rollDiceBtn; 

	private bool isServiceOn;
	private int[] diceNumbers;
	/// <summary>
	/// Selects the opening-roll rules, under which doubles are re-drawn, instead of normal turn
	/// rules.
	/// </summary>
	private bool isFor1st = true;

	// Use this for initialization
	void Start () {
		
		if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.AI) {
			// Since isServiceOn starts false, this delayed roll does nothing unless
			// service_ON_forDice has been called within that second.
			Invoke ("RollThe_Dice", 1.0f);
		}


	}
		

	public void service_ON_forDice(bool prIsRollFor1stTime)

	{
		isFor1st = prIsRollFor1stTime;
		rollDiceBtn.SetActive (true);
		isServiceOn = true;
		ResetDices ();



	}

	private void ResetDices()
	{
		// Expects at least four children; the extra pair stays hidden until a double is rolled.
		this.transform.GetChild (0).gameObject.SetActive (true);
		this.transform.GetChild (1).gameObject.SetActive (true);
		this.transform.GetChild (2).gameObject.SetActive (false);
		this.transform.GetChild (3).gameObject.SetActive (false);


		this.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = allDiceNumbers[0];
		this.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = allDiceNumbers[0];
	}

	public void service_OFF_forDice()
	{
	
		
		isServiceOn = false;
	}



	public void RollThe_Dice()
	
	{
		if(isServiceOn)
		{
			this.transform.GetChild (2).gameObject.SetActive (false);
			this.transform.GetChild (3).gameObject.SetActive (false);

			// The roll stays animating until OnDiceRoll_AnimationEnd turns the Animator off again.
			GetComponent<Animator> ().enabled = true;

			DiceRollSound ();
		}

	}


	public void OnDiceRoll_AnimationEnd()
	{
		GetComponent<Animator> ().enabled = false;
		rollDiceBtn.SetActive (false);
		service_OFF_forDice ();

		// The integer overload excludes the upper bound, so each value is 1 to 6; allDiceNumbers
		// therefore needs six sprites, indexed by value minus one.
		int random1 = Random.Range (1, 7);
		int random2 = Random.Range (1, 7);

		if (isFor1st) {
		
			// The opening roll may not be a double, so for example 3 and 3 are re-drawn until the
			// two values differ.
			while(random1 == random2)
				{
					random1 = Random.Range (1, 7);
					random2 = Random.Range (1, 7);
				}

			this.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random1 - 1];
			this.transform.GetChild (1).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random2 - 1];

			this.transform.GetChild (0).GetComponent<DiceID> ().diceIDValue = random1;
			this.transform.GetChild (1).GetComponent<DiceID> ().diceIDValue = random2;


			diceNumbers = new int[2]{ random1, random2 };
			GP_ManagerObj.GetComponent<GamePlayManager_Backgammon> ().afterDiceRolled (diceNumbers);

		} else {

			if (random1 == random2) {

				// A double yields four moves, so 5 and 5 becomes {5,5,5,5}, and all four dice are
				// shown.
				diceNumbers = new int[4]{ random1, random2 ,random1, random2};
				GP_ManagerObj.GetComponent<GamePlayManager_Backgammon> ().afterDiceRolled (diceNumbers);


				this.transform.GetChild (2).gameObject.SetActive (true);
				this.transform.GetChild (3).gameObject.SetActive (true);



				this.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random1 - 1];
				this.transform.GetChild (0).GetComponent<DiceID> ().diceIDValue = random1;


				this.transform.GetChild (1).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random2 - 1];
				this.transform.GetChild (1).GetComponent<DiceID> ().diceIDValue = random2;

				this.transform.GetChild (2).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random1 - 1];
				this.transform.GetChild (2).GetComponent<DiceID> ().diceIDValue = random1;


				this.transform.GetChild (3).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random2 - 1];
				this.transform.GetChild (3).GetComponent<DiceID> ().diceIDValue = random2;
			}

			else 
			{
				diceNumbers  = new int[2]{ random1, random2 };
				GP_ManagerObj.GetComponent<GamePlayManager_Backgammon> ().afterDiceRolled (diceNumbers);

				this.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random1 - 1];

				this.transform.GetChild (1).gameObject.GetComponent<SpriteRenderer> ().sprite = allDiceNumbers [random2 - 1];

				this.transform.GetChild (0).GetComponent<DiceID> ().diceIDValue = random1;
				this.transform.GetChild (1).GetComponent<DiceID> ().diceIDValue = random2;
			}

		}


	}



	public int[] getDiceNumber_Combination(int[] Pr_diceNumber)
	{
		
		// Returns the array it is given, unchanged.
		return Pr_diceNumber;
	}



	public void DisAppearUsedDice(int usedDiceNumber)
	{
		for (int i = 0; i < transform.childCount; i++) {
		
			// Only a matching die that is still active is hidden, and the loop then stops. With
			// doubles of 5, each call hides one more die, starting from child 0.
			if (this.transform.GetChild (i).GetComponent<DiceID> ().diceIDValue == usedDiceNumber) {
			
				if (this.transform.GetChild (i).gameObject.activeSelf) {
				
					this.transform.GetChild (i).gameObject.SetActive (false);

					break;
				}
			}

		}

	}


	private void DiceRollSound()
	{

		if (AppController_BackGammon.isMusic) 
		{

			GetComponent<AudioSource> ().Play ();
		}


	}

}
