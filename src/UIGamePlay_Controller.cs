/*
 * Drives the gameplay screen's UI. At start it picks a random board and background sprite and
 * labels the players according to the play mode. The Escape key toggles the close dialog. Other
 * public methods open or close dialogs, reload or change scenes, and clear saved preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIGamePlay_Controller : MonoBehaviour {

	public GameObject PlayerTurnDb;

	public GameObject WiningDialoge;
	public GameObject GameCloseDialoge;
	public GameObject ResetPlayerPrefabWarningDialoge;
	public GameObject StatisticsDialoge;
	public GameObject Board;
	public GameObject GamePlayBg;
	public Sprite[] BackgroundSp;
	public Sprite[]BoardSprite;
	public AudioClip DialoOpenSound;

	public Text Player1Text;
	public Text Player2Text;

	private string dialogMessage;

	void Start () {

		Board.GetComponent<Image>().sprite = BoardSprite[Random.Range(0,BoardSprite.Length)];
		GamePlayBg.GetComponent<SpriteRenderer> ().sprite = BackgroundSp [Random.Range (0, BackgroundSp.Length)];

		ApplyStringPlayerNameToShowInGameMenu ();

	}
	
	void Update () {


		if (Input.GetKeyDown (KeyCode.Escape)) {
		
			// Each Escape press flips the close dialog between shown and hidden.
			if (!GameCloseDialoge.activeInHierarchy) {

				GameCloseDialoge.SetActive (true);

			} else {

				GameCloseDialoge.SetActive (false);
			}


		}
	}

	void ApplyStringPlayerNameToShowInGameMenu()
	{

		if (AppController_BackGammon.gamePlayMode == AppController_BackGammon.PlayMode.AI) {

			Player1Text.text = "Me";
			Player2Text.text = "CPU";

		} else {

			Player1Text.text = "P1";
			Player2Text.text = "P2";

		}

	}

	public void onOkClicked()
	{

		PlayerTurnDb.SetActive (false);
		print ("OK CLIKED ");

	}




	public void OpenDB(GameObject pr_Db)
	{

		// A panel named MenuDB toggles open and closed, while any other panel passed in is only
		// opened.
		if (pr_Db.name == "MenuDB") {

			if (!pr_Db.activeInHierarchy) {

				pr_Db.SetActive (true);

			} else {

				pr_Db.SetActive (false);
			}

		} else {

			pr_Db.SetActive (true);
		
		}


	}


	public void OpenPlayerTurn_Db(string Pr_WinnerString)
	{

		PlayerTurnDb.SetActive (true);



		// The label must be the second child of the dialog's first child.
		PlayerTurnDb.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = Pr_WinnerString+" Win Toss ";

		// Hides the toss dialog again one second later, through the parameterless CloseDB.
		Invoke ("CloseDB",1.0f);
	}

	public void CloseDB(GameObject Pr_DialogBox)
	{

		Pr_DialogBox.SetActive (false);

	}



	public void CloseDB()
	{

		PlayerTurnDb.SetActive (false);

	}

	public void APPLICATION_CLOSE()
	{

		SceneManager.LoadScene(1);

	}

	public void RePlayGame()
	{
		WiningDialoge.SetActive (false);
		// Reloads whichever scene is currently loaded, restarting the game.
		Application.LoadLevel (Application.loadedLevel);

	}

	public void BackToModeSelection()
	{

		WiningDialoge.SetActive (false);
		SceneManager.LoadScene (2);

	}

	public void RestStateValu_Fun()

	{

		ResetPlayerPrefabWarningDialoge.SetActive (true);
		StatisticsDialoge.SetActive (false);
	}


	public void ResetPlayerPrePref_Value()

	{

		// This wipes every saved PlayerPrefs key, not only the statistics.
		PlayerPrefs.DeleteAll ();
		ResetPlayerPrefabWarningDialoge.SetActive (false);
		StatisticsDialoge.SetActive (true);
	}


	private void DialogOPenSound()
	{

		if(AppController_BackGammon.isMusic)
		{
			GameObject myExternalSound;

			// Requires an object named MySounds with an AudioSource in the scene.
			myExternalSound = GameObject.Find ("MySounds");

			myExternalSound.GetComponent<AudioSource> ().clip = DialoOpenSound;
			myExternalSound.GetComponent<AudioSource> ().Play ();

		}
	}


	public void showDialog(string text)

	{

	}

	public void showDialog_returnToControl(string text)

	{

	}

}
