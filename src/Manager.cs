/*
 * Runs the main game: each accepted click or tap spins FirePile a quarter turn, moves the cloth to
 * the tapped slot and cools the temperature bar, and once the spin ends it spawns fires and adds a
 * point. Update polls input and heats the bar only while isOver is false. The bar heats faster as
 * the score rises, and a full bar ends the game. The Score label text is where the score lives,
 * and SetSpeed and the best-score checks parse it back.
 */
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour {
    public static Manager instance;
    public Renderer BG;
    public Texture2D[] BGTex;
    public GameObject CurrentCloth;
    public Texture2D[] ClothTex;
    public Texture2D[] BurnTextures;
    public Transform FirePile;

    public GameObject PanelOver;
    public Transform MoveTarget;

    public GameObject FirePrefab;
    public Transform[] FirePosition;

    public UISlider Temperature;
    public UILabel Score; 
    /// <summary>
    /// Three cloth slots (left, centre, right), indexed by the names "0" to "2" of the tapped
    /// colliders.
    /// </summary>
    Vector3[] ClothPosition = new Vector3[3];

    /// <summary>
    /// Heat gained per second by the temperature bar; SetSpeed reassigns it every frame from the
    /// score.
    /// </summary>
    float speed = 0.01f;

    private int ClickRight = 0;
    /// <summary>
    /// False from an accepted click until RotateObj finishes, so input during the spin is ignored
    /// and a click and a touch in one frame cannot both count.
    /// </summary>
    bool canRotate = true;
    [HideInInspector]
    public bool isOver = false;

    /// <summary>
    /// Guards the game-over branch of SetTemperature so saving the best and starting the burn
    /// happen at most once, even if isOver is cleared again later.
    /// </summary>
    bool isHot = false;

    public AudioClip Click;
    public AudioClip burn;
    private AudioSource BGSound;

    // Use this for initialization
    void Start () {
        instance = this;

        PlayerPrefs.SetString("Tutorial", "Tutorial");
        // set textures of bg and cloth
        BG.material.mainTexture = BGTex[StaticData.BGIndex];
        CurrentCloth.renderer.material.mainTexture = ClothTex[StaticData.ClothIndex];

        ClothPosition[0] = new Vector3(-1.6f, 1.3f, 0f);
        ClothPosition[1] = new Vector3(0, 1.3f, 0f);
        ClothPosition[2] = new Vector3(1.6f, 1.3f, 0f);

        Temperature.value = 0.12f;
        Score.text = ClickRight.ToString();

        BGSound = GameObject.Find("BGSound").GetComponent<AudioSource>();
        
    }

    // Update is called once per frame
    void Update ()
    {
        if (isOver == false)
        {
            ControlByMouse();

            ControlByHand();

            SetTemperature();
        }
    }

    void ControlByMouse()
    {
        if (Input.GetMouseButtonDown(0) && canRotate == true)
        {
            canRotate = false;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                // Turns the cloth collider off while the pile spins; RotateObj turns it back on,
                // so fires swept past during the turn cannot trigger on the cloth.
                CurrentCloth.collider.enabled = false;

                // Only colliders named 0, 1 or 2 move the cloth; any other hit still plays the
                // click, spins the pile and cools the bar.
                if (hitInfo.collider.name == "0" || hitInfo.collider.name == "1" || hitInfo.collider.name == "2")
                {
                    CurrentCloth.transform.position = ClothPosition[int.Parse(hitInfo.collider.name)];
                }

                BGSound.audio.PlayOneShot(Click);
            }

            StartCoroutine(RotateObj());

            // Each accepted click cuts the bar by 30 percent, e.g. 0.5 becomes 0.35; this happens
            // even when the ray hits nothing.
            Temperature.value = Temperature.value * 0.7f;
        }
    }

    void ControlByHand()
    {
        // Same steps as ControlByMouse, driven by the first touch in the frame it begins.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && canRotate == true)
            {
                canRotate = false;

                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo))
                {
                    CurrentCloth.collider.enabled = false;

                    if (hitInfo.collider.name == "0" || hitInfo.collider.name == "1" || hitInfo.collider.name == "2")
                    {
                        CurrentCloth.transform.position = ClothPosition[int.Parse(hitInfo.collider.name)];
                    }

                    BGSound.audio.PlayOneShot(Click);
                }

                StartCoroutine(RotateObj());

                Temperature.value = Temperature.value * 0.7f;
            }
        }
    }

    void CreateFire()
    {
        // Random.Range with int bounds excludes 3, so both indices fall in 0 to 2; equal indices
        // spawn one fire, different ones spawn two.
        int index1 = Random.Range(0, 3);
        int index2 = Random.Range(0, 3);

        if (index1 == index2)
        {
            GameObject fire1 = Instantiate(FirePrefab) as GameObject;
            fire1.transform.parent = FirePile;
            fire1.transform.position = FirePosition[index1].position;
            fire1.transform.rotation = FirePosition[index1].rotation;
        }
        else
        {
            GameObject fire1 = Instantiate(FirePrefab) as GameObject;
            fire1.transform.parent = FirePile;
            fire1.transform.position = FirePosition[index1].position;
            fire1.transform.rotation = FirePosition[index1].rotation;
            GameObject fire2 = Instantiate(FirePrefab) as GameObject;
            fire2.transform.parent = FirePile;
            fire2.transform.position = FirePosition[index2].position;
            fire2.transform.rotation = FirePosition[index2].rotation;
        }
    }

    /// <summary>
    /// Flips through BurnTextures at 0.08 s each (e.g. 10 textures take 0.8 s), then slides
    /// PanelOver 0.05 units per frame until within 0.1 of MoveTarget, then fills its labels.
    /// </summary>
    public IEnumerator PlayClothBurning()
    {
        BGSound.audio.PlayOneShot(burn);
        for (int i = 0; i < BurnTextures.Length; i++)
        {
            CurrentCloth.renderer.material.mainTexture = BurnTextures[i];
            yield return new WaitForSeconds(0.08f);
        }
        yield return new WaitForSeconds(0.1f);
       
        while (Vector3.Distance(PanelOver.transform.position, MoveTarget.position) >= 0.1f)
        {
            PanelOver.transform.position = Vector3.MoveTowards(PanelOver.transform.position, MoveTarget.position, 0.05f);
            yield return null;
        }
		
		// The callers save a new best before starting this coroutine, so a record score shows in
		// both labels.
		PanelOver.transform.FindChild("Best").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Best").ToString();
		PanelOver.transform.FindChild("Score").GetComponent<UILabel>().text = Score.text;
    }

    public IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.1f);
       
        while (Vector3.Distance(PanelOver.transform.position, MoveTarget.position) >= 0.1f)
        {
            PanelOver.transform.position = Vector3.MoveTowards(PanelOver.transform.position, MoveTarget.position, 0.05f);
            yield return null;
        }
    }

    IEnumerator RotateObj()
    {
        for (int i = 1; i <= 9; i++)//each rotation 10 degree at the same time, so 10*9 = 90degree
        {
            FirePile.RotateAround(FirePile.position, Vector3.right, 10);
            yield return null;// pause 1 flame and continue to next flame
        }

        canRotate = true;
        CurrentCloth.collider.enabled = true;

        CreateFire();

        yield return new WaitForSeconds(0.05f);

        // The point is added 0.05 s after the spin, and only if the game has not ended meanwhile,
        // so a move that ends the game in that window does not score.
        if (!isOver)
        {
            ClickRight++;
            Score.text = ClickRight.ToString();
        }
    }

    void SetTemperature()
    {
        SetSpeed();

        if (Temperature.value < 1f)
        {
            // The gain is speed times frame time; e.g. at score 0 the rate is 0.02 per second, so
            // from the starting 0.12 the bar fills in 44 s without clicks.
            Temperature.value += speed * Time.deltaTime;
        }
        else
        {
            isOver = true;
            if (isHot == false)
            {
                isHot = true;

                // PlayerBestScore
                int score = int.Parse(Score.text);
                // The test uses >=, so a score that only ties the stored best is also saved and
                // reported.
                if (score >= PlayerPrefs.GetInt("Best", 0))
                {
					PlayerPrefs.SetInt("Best", score);
					
					 AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
					
					jo2.Call("leard", System.Convert.ToString(score));
					
					
                    // Google
                    if (Social.localUser.authenticated == true)
                    {
                        ReportScore("LEADERBOARD_ID_PLACEHOLDER", score);
                    }
					
                }
                StartCoroutine(PlayClothBurning());
            }
        }
    }
	
	 private void ReportScore (string leaderboardId, long score)
    {
     if (Social.localUser.authenticated == true)
         {
             Social.ReportScore(score, leaderboardId, HandleScoreReported);
         }
    }
    void HandleScoreReported (bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
    }
    /// <summary>
    /// Picks the heating rate from the score band; e.g. score 120 fails the &lt; 50 and &lt; 100
    /// tests and gets 0.1, while 400 and above gets 0.5.
    /// </summary>
    void SetSpeed()
    {
        if (int.Parse(Score.text) < 50)
        {
            speed = 0.02f;
        }
        else if (int.Parse(Score.text) < 100)
        {
            speed = 0.03f;
        }
        else if (int.Parse(Score.text) < 150)
        {
            speed = 0.1f;
        }
        else if (int.Parse(Score.text) < 200)
        {
            speed = 0.18f;
        }
        else if (int.Parse(Score.text) < 250)
        {
            speed = 0.25f;
        }
        else if (int.Parse(Score.text) < 300)
        {
            speed = 0.3f;
        }
        else if (int.Parse(Score.text) < 400)
        {
            speed = 0.4f;
        }
        else
        {
            speed = 0.5f;
        }
    }
}
