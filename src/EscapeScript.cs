/*
 * Keeps the screen awake and makes Escape toggle a rate-us dialog for players who have not rated,
 * or quit the app once they have, unless AppController_BackGammon.isDialogue is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EscapeScript : MonoBehaviour
{
    public bool showExitDb = false;
    public bool isMainMenu;
    public int GoToLevel = 1;
    public bool BackAllowd = true;

    public GameObject rateUsDialog;
    void Awake()
    {
        // Global setting, applied once when this object loads.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public static bool isRatus = false;
    // Update is called once per frame
    void Update()
    {
       
        if (AppController_BackGammon.isDialogue == false)
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Flips on every Escape press, whichever branch runs below.
                isRatus = !isRatus;
                // GetInt returns 0 when "Rated" was never saved, so new players see the dialog.
                if (PlayerPrefs.GetInt("Rated") == 0)
                {

                    if (rateUsDialog.activeSelf == true)
                        rateUsDialog.SetActive(false);
                    else
                        rateUsDialog.SetActive(true);


                }
                else
                    Application.Quit();
            }

    }
    public void ApplicationQuite()
    {
        Application.Quit();
    }
}
