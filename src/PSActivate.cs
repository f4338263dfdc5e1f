/*
 * Makes Google Play Games the Social platform in Awake, then in Start starts a sign-in if needed
 * and logs the outcome.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PSActivate : MonoBehaviour
{
    void Awake()
    {
        // Runs in Awake so that Social.localUser refers to Play Games by Start.
        PlayGamesPlatform.Activate();
    }
    private void Start()
    {
        Debug.Log("IsSignIn " + Social.localUser.authenticated);
        if (!Social.localUser.authenticated)
        {
            Debug.Log("in SignIN");
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Authenticated " + success);
            });
        }
    }
}
