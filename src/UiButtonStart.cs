/*
 * Runs the start screen: on load it picks a background index, keeps BGSound alive across scene
 * loads and activates Play Games. The left and right buttons step index through the eight sprite
 * names in people, update the Man sprite and turn off the arrow at either end. The chosen index
 * goes into StaticData.ClothIndex before GameTuto or StartGame is loaded. Escape shows the quit
 * panel and calls the Android activity's exit method.
 */
using UnityEngine;

public class UiButtonStart : MonoBehaviour {
	private int index;
	public UISprite Man;
	public GameObject BGSound;
	public GameObject PanelQuit;
	private string[] people = new string[]{"p1","p2","p3","p4","p5","p6","p7","p8"};
	// Use this for initialization
	void Start () {
		// Random.Range with integer arguments excludes the maximum, so BGIndex is 0 or 1.
		StaticData.BGIndex = Random.Range(0, 2);
		DontDestroyOnLoad(BGSound);
		print(PlayerPrefs.GetString("Tutorial"));

		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled=true;
		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PanelQuit.SetActive(true);
			AndroidJavaClass cls=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity=cls.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("exit","123");
		}
	}
	public void ClickQuitYes()
	{
		print ("Yes");
		PanelQuit.SetActive(false);
		Application.Quit();
	}
	
	public void ClickQuitNo()
	{
		print ("NO");
		PanelQuit.SetActive(false);
	}


	public void ClickQuitShare()
	{
		print ("Share");
		AndroidJavaClass cls=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity=cls.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("share","123");
	}
	public void ClickSelect()
	{
		print("Select");
		StaticData.ClothIndex = index;
		// A missing or empty Tutorial preference sends the player to the tutorial scene first.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("Tutorial",string.Empty)))
		Application.LoadLevel("GameTuto");
		else
			Application.LoadLevel("StartGame");
	}
	
	public void ClickLeft()
	{
		if(index>0)
		{
			index -= 1;
			Man.spriteName = people[index];
		}
		print("left");
		if(index == 0)
		{
			// At index 0 the left arrow's collider is turned off, so it takes no more clicks.
			this.transform.FindChild("Btn_Left").collider.enabled = false;
			this.transform.FindChild ("Btn_Left/Background").GetComponent<UISprite>().spriteName = "4"; 
		}
		
		
		// Any step left leaves room on the right, so the right arrow is enabled again.
		if(index<people.Length-1)
		{
			this.transform.FindChild("Btn_Right").collider.enabled = true;
			this.transform.FindChild ("Btn_Right/Background").GetComponent<UISprite>().spriteName = "5";
		}
	}
	
	public void ClickRight()
	{
		if(index < people.Length-1)
		{
			index += 1;
			Man.spriteName = people[index];
		}
		if(index == people.Length-1)
		{
			this.transform.FindChild("Btn_Right").collider.enabled = false;
			this.transform.FindChild ("Btn_Right/Background").GetComponent<UISprite>().spriteName = "9";
		}
		if(index>0)
		{
			this.transform.FindChild("Btn_Left").collider.enabled = true;
			this.transform.FindChild ("Btn_Left/Background").GetComponent<UISprite>().spriteName = "8";
		}
		print("right");
	}
	
	public void ClickTutorial()
	{
		print ("Tutorial");
		StaticData.ClothIndex = index;
		Application.LoadLevel("GameTuto");
	}
}
