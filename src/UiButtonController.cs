/*
 * Button handlers for the tutorial scene, which carry on where GameTutorial's opening steps stop
 * and reach everything through GameTutorial.instance. Each step button moves the cloth to a slot,
 * spins FirePile a quarter turn and hides itself. It then starts a coroutine that pairs
 * PlayerWriteSound play and stop with hint objects appearing, ending with the next step's button.
 * Hint objects are found by path under TutorialParent, so those child names must exist. The same
 * script opens the quit panel on Escape and handles its buttons.
 */
using UnityEngine;
using System.Collections;

public class UiButtonController : MonoBehaviour {

	public GameObject PanelQuit;
	 
	// Use this for initialization
	void Start () {
	
	}
	// when click button will execute
	public void ClickBtn_1()
	{
		print("btn 1");
		// Releases the wait loop in GameTutorial.ShowGameTutorials so that Man walks back.
		GameTutorial.instance.CanMoveDown = true;
		GameTutorial.instance.Man.FindChild("Sprite").gameObject.SetActive(false);
		GameTutorial.instance.Man.FindChild("Label").gameObject.SetActive(false);
		GameTutorial.instance.Btn_1.SetActive(false); 
	}
	
	public void ClickBtn_2()
	{
		print("btn 2");
		// Left slot, the same as Manager's ClothPosition[0]; steps 3, 4 and 5 use the right,
		// centre and left slots.
		GameTutorial.instance.Cloth.position = new Vector3(-1.6f, 1.3f, 0f);
		StartCoroutine(RotateObj());
		GameTutorial.instance.TutorialParent.FindChild("Step2/Btn_2").gameObject.SetActive(false);
		
		
		// sound play
		PlayerWriteSound.instance.SoundPlay();
		
		GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/Label").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/Great1").gameObject.SetActive(true);
		StartCoroutine(DelayShowHint(1f, GameTutorial.instance.TutorialParent.FindChild("Step2/Btn_3").gameObject, GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/Great1").gameObject, GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/MoveRight").gameObject));
	}
	
	/// <summary>
	/// Spins the tutorial pile only; unlike Manager.RotateObj it spawns no fires, adds no score and
	/// blocks no clicks.
	/// </summary>
	IEnumerator RotateObj()
	{
		for (int i = 1; i <= 9; i++)//each rotation 10 degree at the same time, so 10*9 = 90degree
        {
            GameTutorial.instance.FirePile.RotateAround(GameTutorial.instance.FirePile.position, Vector3.right, 10);
          
            yield return null;// pause 1 flame and continue to next flame
        }
	}
	
	/// <summary>
	/// With t = 1: the sound stops at 0.5 s; at 2 s btnShow appears, the sound restarts and goHide
	/// is swapped for goShow; the sound stops again at 3 s.
	/// </summary>
	IEnumerator DelayShowHint(float t, GameObject btnShow, GameObject goHide, GameObject goShow)
	{
		yield return new WaitForSeconds(t/2);
		// sound stop
		PlayerWriteSound.instance.SoundStop();
		
		yield return new WaitForSeconds(t/2);
		yield return new WaitForSeconds(t);
		
		// Unity treats a null GameObject as false, so passing null skips the button.
		if(btnShow)
			btnShow.SetActive(true);
		// sound play
		PlayerWriteSound.instance.SoundPlay();
		
		goHide.SetActive(false);
		goShow.SetActive(true);
		
		yield return new WaitForSeconds(t);
		PlayerWriteSound.instance.SoundStop();
	}
	
	public void ClickBtn_3()
	{
		print("btn 3");
		GameTutorial.instance.Cloth.position = new Vector3(1.6f, 1.3f, 0f);
		StartCoroutine(RotateObj());
		GameTutorial.instance.TutorialParent.FindChild("Step2/Btn_3").gameObject.SetActive(false);
		
		// With t = 0.5, MoveRight gives way to Great2 at 1 s and the sound stops at 1.5 s, before
		// ShowStep3 hides Great2 at 2 s.
		StartCoroutine(DelayShowHint(0.5f, null, GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/MoveRight").gameObject, GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/Great2").gameObject));
		
		StartCoroutine(ShowStep3()); 
		
		GameTutorial.instance.SetFire(7);
	    GameTutorial.instance.SetFire(8);
	}
	
	IEnumerator ShowStep3()
	{
		yield return new WaitForSeconds(2);
		
		// Turns off both Great2 and its parent Step2/Sprite, clearing step 2 before step 3
		// appears.
		GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step2/Sprite/Great2").gameObject.SetActive(false);
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite/Label").gameObject.SetActive(true);
		// sound paly
		PlayerWriteSound.instance.SoundPlay();
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Arrow1").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step3/Arrow2").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		// sound stop
		PlayerWriteSound.instance.SoundStop();
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Btn_4").gameObject.SetActive(true);
	}
	
	public void ClickBtn_4()
	{
		print("btn 4");
		GameTutorial.instance.Cloth.position = new Vector3(0f, 1.3f, 0f);
		StartCoroutine(RotateObj());
		GameTutorial.instance.TutorialParent.FindChild("Step3/Btn_4").gameObject.SetActive(false);
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite/Label").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite/Hint").gameObject.SetActive(true);
		// play sound
		PlayerWriteSound.instance.SoundPlay();
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Arrow1").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step3/Arrow2").gameObject.SetActive(false);
		
		StartCoroutine(ForBtn5());
		
		// Clears every fire first, so only fires 4 to 7 are lit after this click.
		GameTutorial.instance.ResetFire();
	     
	    GameTutorial.instance.SetFire(4);
		// Fires 4 and 5 also get their texture animation started directly.
		GameTutorial.instance.Fires[4].GetComponentInChildren<PlayerFirePicture>().StartPlay();
		GameTutorial.instance.SetFire(5);
		GameTutorial.instance.Fires[5].GetComponentInChildren<PlayerFirePicture>().StartPlay();
	     
	    GameTutorial.instance.SetFire(6);
	    GameTutorial.instance.SetFire(7);
	}
	
	IEnumerator ForBtn5()
	{
		// Btn_5 appears 1.8 s after Btn_4 is pressed, when the hint sound stops.
		yield return new WaitForSeconds(1.8f);
		 
		// sound stop
		PlayerWriteSound.instance.SoundStop();
		 
		GameTutorial.instance.TutorialParent.FindChild("Step3/Btn_5").gameObject.SetActive(true);
	}
	
	public void ClickBtn_5()
	{
		print("btn 5");
		GameTutorial.instance.Cloth.position = new Vector3(-1.6f, 1.3f, 0f);
		StartCoroutine(RotateObj());
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite/Hint").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite/Great").gameObject.SetActive(true);
		// sound paly
		PlayerWriteSound.instance.SoundPlay();
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Btn_5").gameObject.SetActive(false);
		
		StartCoroutine(ShowHintTemperatureHint());
		
		// All fires go out before the temperature step.
		GameTutorial.instance.ResetFire();
	}
	
	IEnumerator ShowHintTemperatureHint()
	{
		yield return new WaitForSeconds(0.5f);
		// sound stop
		PlayerWriteSound.instance.SoundStop();
		yield return new WaitForSeconds(0.5f);
		
		GameObject go = GameTutorial.instance.TutorialParent.FindChild("Step4/Man").gameObject;
		go.SetActive(true);
		// Moves 0.1 per frame; MoveTowards lands exactly on the target, so the loop ends.
		while (Vector3.Distance(go.transform.position, GameTutorial.instance.FinalTarget.position) >= 0.1f)
		{
			go.transform.position = Vector3.MoveTowards(go.transform.position, GameTutorial.instance.FinalTarget.position, 0.1f);
			yield return null;
		}
		
		GameTutorial.instance.TutorialParent.FindChild("Step3/Sprite").gameObject.SetActive(false);
		
		GameTutorial.instance.TutorialParent.FindChild("Step4/Temperature").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Arrow").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite/Label1").gameObject.SetActive(true);
		// sound paly
		PlayerWriteSound.instance.SoundPlay();
		
		// Label1, Label2 and Label3 show for 2, 1.5 and 1.5 s, after which Yes and No appear.
		yield return new WaitForSeconds(2f);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite/Label1").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite/Label2").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite/Label2").gameObject.SetActive(false);
		GameTutorial.instance.TutorialParent.FindChild("Step4/Sprite/Label3").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		// sound stop
		PlayerWriteSound.instance.SoundStop();
		
		GameTutorial.instance.TutorialParent.FindChild("Step4/ButtonYes").gameObject.SetActive(true);
		GameTutorial.instance.TutorialParent.FindChild("Step4/ButtonNo").gameObject.SetActive(true);
		
	}
	
	public void ClickBtnYes()
	{
		print("go to game scene");
		Application.LoadLevel("StartGame");
	}
	public void ClickBtnNo()
	{
		print("go to start scene");
		// Destroys BGSound if one is found; the Start scene loads either way.
		if (GameObject.Find("BGSound") != null)
			Destroy(GameObject.Find("BGSound"));
		Application.LoadLevel("Start");
	}
	
	void Update()
    {
        // In the same frame that Escape opens the quit panel, it also calls exit on the current
        // Android activity, before any panel button is pressed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PanelQuit.SetActive(true);
			// 获取Unity活动
			 AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
			// 调用Java代码中的exit方法
			jo1.Call("exit", "123");
        }
    }

    public void ClickQuitYes()
    {
        print("Yes");
        PanelQuit.SetActive(false);
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void ClickQuitNo()
    {
        print("NO");
        PanelQuit.SetActive(false);
    }

    public void ClickQuitShare()
    {
        print("Share");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// The quit panel stays open after sharing.
			jo.Call("share", "123");
    }
}
