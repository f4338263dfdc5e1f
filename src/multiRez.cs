using UnityEngine;

/// <summary>
/// Keeps the screen awake and forces a 16:9 camera aspect whatever the display ratio.
/// </summary>
public class multiRez : MonoBehaviour {


	void Awake()
	{
		// Prevents your phone from sleeping due to idleness.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {

		///16:9 aspect ratio
		Camera.main.aspect = 1.777777778f;

	}

	// Update is called once per frame
	void Update () {


	}


}
