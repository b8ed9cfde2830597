/*
 * Drives the opening steps of the tutorial scene and exposes its objects through the static
 * instance so that UiButtonController can carry on the later steps. Start applies the chosen
 * textures, hides all fires and starts ShowGameTutorials. That coroutine walks Man to Target and
 * types its text with sound. It then waits until a button sets CanMoveDown before walking Man back
 * and revealing Step2.
 */
using UnityEngine;
using System.Collections;

public class GameTutorial : MonoBehaviour {

	public static GameTutorial instance;
	public Renderer BG;
	public Texture2D[] BGTex;
	
	public Transform Cloth;
	public Texture2D[] ClothTextures;
	public Transform FirePile;
	public Transform TutorialParent;
	
	public Transform Man;
	/// <summary>
	/// Man's starting position, captured in Start before the coroutine moves Man, and used as the
	/// point Man walks back to.
	/// </summary>
	Vector3 LastManPos;
	public Transform Target;
	/// <summary>
	/// Set by UiButtonController.ClickBtn_1; until then the return loop in ShowGameTutorials only
	/// yields, frame after frame.
	/// </summary>
	[HideInInspector]
	public bool CanMoveDown = false; 
	public GameObject Btn_1;
	/// <summary>
	/// SetFire indexes this directly, and the tutorial lights indices 4 to 8, so it needs at least
	/// nine entries.
	/// </summary>
	public GameObject[] Fires;
	public Transform FinalTarget;
	// Use this for initialization
	void Start () {
		instance = this;
		// set textures of bg and cloth
		BG.material.mainTexture = BGTex[StaticData.BGIndex];
		Cloth.renderer.material.mainTexture = ClothTextures[StaticData.ClothIndex];
		Btn_1.SetActive(false);
		
		// reset is off
		ResetFire();
		// get last man pos
		LastManPos = Man.position;
		
		Man.GetComponentInChildren<UILabel>().enabled = false;
		Man.GetComponentInChildren<TypewriterEffect>().enabled = false;
		StartCoroutine(ShowGameTutorials());
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void ResetFire()
	{
		foreach(GameObject fire in Fires)
			fire.SetActive(false);
	}
	
	public void SetFire(int index)
	{
		Fires[index].SetActive(true);
	}
	IEnumerator ShowGameTutorials()
	{
		print("go");
		while (Vector3.Distance(Man.position, Target.position) >= 0.1f)
		{
			Man.position = Vector3.MoveTowards(Man.position, Target.position, 0.1f);
			yield return null;
		}
		
		print("stop");
		// set label enable
		Man.GetComponentInChildren<UILabel>().enabled = true;
		
		// play typewirte effect
		Man.GetComponentInChildren<TypewriterEffect>().enabled = true;
		
		// play sound
		PlayerWriteSound.instance.SoundPlay();
		
		yield return new WaitForSeconds(3);
		
		// stop sound
		PlayerWriteSound.instance.SoundStop();
		
		// show button
		Btn_1.SetActive(true);
		
		
		while (Vector3.Distance(Man.position, LastManPos) >= 0.1f)
		{
			if (CanMoveDown)
			{
				Man.position = Vector3.MoveTowards(Man.position, LastManPos, 0.1f);
			}
			yield return null;
		}
		Man.gameObject.SetActive(false);
		print("move down");
		
		yield return new WaitForSeconds(0.5f);
		// sound play
		TutorialParent.FindChild("Step2/Sprite").gameObject.SetActive(true);
		TutorialParent.FindChild("Step2/Sprite/Label").gameObject.SetActive(true);
		PlayerWriteSound.instance.SoundPlay();
		
		yield return new WaitForSeconds(1);
		
		PlayerWriteSound.instance.SoundStop();
		TutorialParent.FindChild("Step2/Btn_2").gameObject.SetActive(true);
	}
}
