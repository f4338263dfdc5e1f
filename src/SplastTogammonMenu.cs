/*
 * Waits five seconds after the scene starts, then loads scene build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SplastTogammonMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Invoke ("LoadMainMenuScene", 5);
	}
	

	void LoadMainMenuScene()
	{

		SceneManager.LoadScene (1);
	}
}
