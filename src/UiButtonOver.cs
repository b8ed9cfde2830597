/*
 * Handles the game-over panel: its Start notifies the Android activity with gameover, and its
 * buttons rate, restart, return to the Start scene, quit, share or open the leaderboard. Escape
 * pauses Manager by setting isOver and shows the quit panel, and the No and Share buttons clear
 * isOver again. Opening the leaderboard first signs the user in when needed.
 */
using UnityEngine;

public class UiButtonOver : MonoBehaviour {

	public GameObject PanelQuit;

	// Use this for initialization
	void Start () {
		
		// game over
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("gameover", "123");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
        {
			Manager.instance.isOver = true;
            PanelQuit.SetActive(true);
        }
	}
	
	public void ClickRate()
	{
		print("rate");
		 
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("rate", "123");
	}
	
	public void ClickBack()
	{
		print("Back");
		// Destroys BGSound if it is present before loading Start, as the tutorial's No button
		// does.
		if (GameObject.Find("BGSound") != null)
			Destroy(GameObject.Find("BGSound"));
		Application.LoadLevel("Start");
	}
	
	public void ClickNotMe()
	{
		print("NotMe");
		// When the user is not signed in, the leaderboard opens from the sign-in callback on
		// success; otherwise it opens straight away.
		if (Social.localUser.authenticated == false)
		{
			print("ProcessAuthentication in");
			Social.localUser.Authenticate((bool success) => {
                if ( success )
                {
                    Debug.Log("Authenticated, checking ShowLeaderboardUI");
                    ShowLeaderboard();
                }
            else
                {
                    Debug.Log("Failed to authenticate");
                }
                return;
            });
		}
		else
			ShowLeaderboard();
		print("ProcessAuthentication out");
	}
	
	public void ProcessAuthentication (bool success)
{
	print("ProcessAuthentication");
    if ( success )
    {
        Debug.Log("Authenticated, checking ShowLeaderboardUI");
        ShowLeaderboard();
    }
else
    {
        Debug.Log("Failed to authenticate");
    }
}

public void ShowLeaderboard()
{
    // Does nothing while the user is not signed in.
    if (Social.localUser.authenticated == true)
    {
        Social.ShowLeaderboardUI();
    }
}
	public void ClickRestart()
	{
		print("Restart");
		// Reloading the current scene recreates Manager with a fresh score and temperature.
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void ClickQuitYes()
    {
        print("Yes");
        PanelQuit.SetActive(false);
        Application.Quit();
    }

    public void ClickQuitNo()
    {
        print("NO");
        PanelQuit.SetActive(false);
		Manager.instance.isOver = false;
    }

    public void ClickQuitShare()
    {
        print("Share");
		Manager.instance.isOver = false;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("share", "123");
		
    }
}
