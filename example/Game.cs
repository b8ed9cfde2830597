// The start: does the engine's part for the game's scripts. It builds each scene's objects as the
// scenes hold them (textures and clips are blank placeholders that carry a name), runs frames, and
// turns the lines typed on standard input into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Run installs Build, loads the Start level and reads one command a line. Most commands set one
/// frame's input or send a message and then run a frame, while wait runs many frames and show runs
/// none. The buttons map is filled as each scene is built and emptied on every load, so a click
/// only reaches buttons of the current scene.
/// </summary>
public static class Game
{
	// each button's press, as the scene wires it to its script's public method
	static Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	public static void Main() { Run(Console.In); }

	public static void Run(TextReader input)
	{
		// Must be set before the first frame, since Engine.Frame builds a pending level through
		// this delegate.
		Engine.Build = Build;
		Application.LoadLevel("Start");
		Engine.Frame();
		string line;
		while (!Application.quit && (line = input.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length > 0)
				Command(w);
		}
	}

	static void Command(string[] w)
	{
		// click, tap, touch, key, enter and exit run one frame after acting, so a script sees the
		// input in that frame's Update before Engine.Frame clears it; wait, show and unknown words
		// return without that frame.
		switch (w[0])
		{
			case "click":
				GameObject go = GameObject.Find(w[1]);
				// A missing or inactive object, one not wired as a button, or one whose collider
				// is disabled takes no press; a button without any collider always does.
				if (go != null && buttons.ContainsKey(go) && (go.collider == null || go.collider.enabled))
					buttons[go]();
				break;
			case "tap":
				Input.mouseDown = true;
				Input.mousePosition = Point(w);
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Point(w) } };
				break;
			case "key":
				// Only the names None and Escape exist in KeyCode; any other word makes Enum.Parse
				// throw.
				Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				break;
			case "wait":
				// Seconds become frames at Time.deltaTime: wait 2.5 gives 2.5 / 0.02 = 125 frames,
				// wait 0.3 gives 15; a quit ends the wait early.
				for (int n = (int)Math.Round(Number(w[1]) / Time.deltaTime); n > 0 && !Application.quit; n--)
					Engine.Frame();
				return;
			case "enter":
			case "exit":
				// The fire prefab was removed from GameObject.all when it was built, so this finds
				// the oldest live fire picture, and the message goes to that one only.
				GameObject fire = GameObject.all.Find(g => g.GetComponent<DestoryFire>() != null);
				GameObject other = GameObject.Find(w[1]);
				if (fire != null && other != null)
					fire.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.collider);
				break;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				return;
		}
		Engine.Frame();
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Point(string[] w) { return new Vector2(Number(w[1]), Number(w[2])); }
	/// <summary>
	/// Rounds to two places, so a float such as 1.2999999 prints as 1.3; adding 0 turns a negative
	/// zero into 0, so it never prints as -0.
	/// </summary>
	static string F(float v) { return (Math.Round(v, 2) + 0).ToString(CultureInfo.InvariantCulture); }

	static void Show()
	{
		// Objects print in creation order; an inactive object and everything below it are left
		// out.
		foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy))
		{
			string s = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent)
				s = t.name + "/" + s;
			Vector3 p = g.transform.position;
			s += " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")";
			// A turn by a degrees has w = cos(a/2), so 2·acos(w) recovers a: w = 0.7071 gives 90.
			// The clamp keeps rounding just past ±1 from giving NaN, and % 360 maps a full turn (w
			// = -1) back to 0; neither the axis nor the direction of the turn is shown.
			int turned = (int)Math.Round(2 * Math.Acos(Math.Clamp(g.transform.rotation.w, -1, 1)) * 180 / Math.PI) % 360;
			if (turned != 0)
				s += " turned " + turned;
			UILabel label = g.GetComponent<UILabel>();
			if (label != null)
				s += label.enabled ? " label \"" + label.text + "\"" : " label off";
			if (g.GetComponent<UISprite>() != null)
				s += " sprite " + g.GetComponent<UISprite>().spriteName;
			if (g.GetComponent<UISlider>() != null)
				s += " slider " + F(g.GetComponent<UISlider>().value);
			if (g.renderer != null)
				s += " texture " + (g.renderer.material.mainTexture == null ? "none" : g.renderer.material.mainTexture.name);
			if (g.collider != null)
				s += g.collider.enabled ? " collider on" : " collider off";
			if (g.audio != null && g.audio.isPlaying)
				s += " playing";
			Console.WriteLine(s);
		}
		Console.WriteLine("--");
	}

	static void Build(string level)
	{
		// Engine's Load has already removed the previous scene's objects, so their buttons must go
		// too; a level name not listed below builds nothing.
		buttons.Clear();
		if (level == "Start")
			BuildStart();
		else if (level == "GameTuto")
			BuildTutorial();
		else if (level == "StartGame")
			BuildGame();
	}

	// x, y and z are from the parent's place
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		// Set after parenting because the position is in world space: Obj("Picture", fire) under
		// Fire0 at (-1.6, -2.6, 3) starts at that same point, and it moves whenever the parent
		// later moves or turns.
		g.transform.position = (parent == null ? new Vector3() : parent.transform.position) + new Vector3(x, y, z);
		return g;
	}

	static GameObject Button(GameObject parent, string name, MonoBehaviour script, string method)
	{
		GameObject g = Obj(name, parent);
		// SendMessage reaches every script on the script's object, not only the one passed in.
		buttons[g] = () => script.gameObject.SendMessage(method);
		return g;
	}

	static Texture2D[] Textures(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Texture2D { name = name + i }).ToArray();
	}

	static GameObject QuitPanel(MonoBehaviour script)
	{
		GameObject panel = Obj("PanelQuit");
		Button(panel, "Yes", script, "ClickQuitYes");
		Button(panel, "No", script, "ClickQuitNo");
		Button(panel, "Share", script, "ClickQuitShare");
		// Hidden at start, so GameObject.Find cannot see Yes, No or Share, and clicks on them do
		// nothing until a script shows the panel.
		panel.SetActive(false);
		return panel;
	}

	static void WriteSound()
	{
		GameObject g = Obj("PlayerWriteSound");
		g.AddComponent<AudioSource>();
		g.AddComponent<PlayerWriteSound>();
	}

	// a fire with its animated picture below it
	static GameObject Fire(GameObject parent, string name, float x, float y, float z)
	{
		GameObject fire = Obj(name, parent, x, y, z);
		GameObject picture = Obj("Picture", fire);
		picture.AddComponent<Renderer>();
		picture.AddComponent<PlayerFirePicture>().firePictures = Textures("fire", 3);
		return fire;
	}

	// hidden children at paths below parent, each path's parent made first
	static void Hidden(GameObject parent, params string[] paths)
	{
		foreach (string path in paths)
		{
			int cut = path.LastIndexOf('/');
			// A parent path must already exist, so "Sprite" is listed before "Sprite/Label"; with
			// no '/', cut is -1 and the child goes straight under parent, named by the whole path.
			GameObject up = cut < 0 ? parent : parent.transform.FindChild(path.Substring(0, cut)).gameObject;
			Obj(path.Substring(cut + 1), up).SetActive(false);
		}
	}

	static void BuildStart()
	{
		GameObject root = Obj("UiButtonStart");
		UiButtonStart s = root.AddComponent<UiButtonStart>();
		s.Man = Obj("Man").AddComponent<UISprite>();
		s.Man.spriteName = "p1";
		s.BGSound = Obj("BGSound");
		s.BGSound.AddComponent<AudioSource>();
		s.PanelQuit = QuitPanel(s);
		GameObject left = Button(root, "Btn_Left", s, "ClickLeft");
		left.AddComponent<Collider>().enabled = false;
		Obj("Background", left).AddComponent<UISprite>().spriteName = "4";
		GameObject right = Button(root, "Btn_Right", s, "ClickRight");
		right.AddComponent<Collider>();
		Obj("Background", right).AddComponent<UISprite>().spriteName = "5";
		Button(root, "Select", s, "ClickSelect");
		Button(root, "Tutorial", s, "ClickTutorial");
		WriteSound();
	}

	static void BuildTutorial()
	{
		GameObject root = Obj("GameTutorial");
		GameTutorial s = root.AddComponent<GameTutorial>();
		s.BG = Obj("BG", z: 5).AddComponent<Renderer>();
		s.BGTex = Textures("bg", 2);
		s.Cloth = Obj("Cloth", y: 1.3f).transform;
		s.Cloth.gameObject.AddComponent<Renderer>();
		s.ClothTextures = Textures("cloth", 8);
		GameObject pile = Obj("FirePile", y: -2, z: 3);
		s.FirePile = pile.transform;
		// A 3 by 3 grid around the pile: Fire0 sits at (-1.6, -0.6), Fire4 at (0, 0) and Fire8 at
		// (1.6, 0.6) from the pile's place.
		s.Fires = Enumerable.Range(0, 9).Select(i => Fire(pile, "Fire" + i, 1.6f * (i % 3 - 1), i / 3 * 0.6f - 0.6f, 0)).ToArray();
		GameObject man = Obj("Man", y: -3);
		s.Man = man.transform;
		Obj("Sprite", man).AddComponent<UISprite>();
		GameObject label = Obj("Label", man);
		label.AddComponent<UILabel>();
		label.AddComponent<TypewriterEffect>();
		s.Target = Obj("Target", y: -1).transform;
		s.FinalTarget = Obj("FinalTarget", x: 2, y: -3).transform;
		UiButtonController c = Obj("UiButtonController").AddComponent<UiButtonController>();
		c.PanelQuit = QuitPanel(c);
		s.Btn_1 = Button(root, "Btn_1", c, "ClickBtn_1");
		GameObject tutorial = Obj("TutorialParent");
		s.TutorialParent = tutorial.transform;
		Hidden(Obj("Step2", tutorial), "Sprite", "Sprite/Label", "Sprite/Great1", "Sprite/MoveRight", "Sprite/Great2", "Btn_2", "Btn_3");
		Hidden(Obj("Step3", tutorial), "Sprite", "Sprite/Label", "Sprite/Hint", "Sprite/Great", "Arrow1", "Arrow2", "Btn_4", "Btn_5");
		Hidden(Obj("Step4", tutorial), "Man", "Temperature", "Arrow", "Sprite", "Sprite/Label1", "Sprite/Label2", "Sprite/Label3", "ButtonYes", "ButtonNo");
		s.TutorialParent.FindChild("Step4/Man").position = new Vector3(3, -3, 0);
		foreach (string path in new[] { "Step2/Btn_2", "Step2/Btn_3", "Step3/Btn_4", "Step3/Btn_5", "Step4/ButtonYes", "Step4/ButtonNo" })
		{
			GameObject button = s.TutorialParent.FindChild(path).gameObject;
			// Btn_2 calls ClickBtn_2 and ButtonYes calls ClickBtnYes on the controller.
			buttons[button] = () => c.gameObject.SendMessage("Click" + button.name.Replace("Button", "Btn"));
		}
		WriteSound();
	}

	static void BuildGame()
	{
		Manager m = Obj("Manager").AddComponent<Manager>();
		m.BG = Obj("BG", z: 5).AddComponent<Renderer>();
		m.BGTex = Textures("bg", 2);
		m.CurrentCloth = Obj("Cloth", y: 1.3f);
		m.CurrentCloth.AddComponent<Renderer>();
		m.CurrentCloth.AddComponent<Collider>().size = new Vector3(1.2f, 1.2f, 1);
		m.ClothTex = Textures("cloth", 8);
		m.BurnTextures = Textures("burn", 3);
		GameObject pile = Obj("FirePile", y: -2, z: 3);
		m.FirePile = pile.transform;
		// the columns, behind the cloth's places
		for (int i = 0; i < 3; i++)
			Obj(i.ToString(), x: 1.6f * (i - 1), y: 1.3f, z: 1).AddComponent<Collider>().size = new Vector3(1.2f, 4, 1);
		Obj("DestoryCollider", y: -6, z: 3).AddComponent<Collider>();
		m.FirePrefab = Fire(null, "Fire", 0, 0, 0);
		GameObject flame = m.FirePrefab.transform.FindChild("Picture").gameObject;
		flame.AddComponent<DestoryFire>();
		flame.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 1);
		// kept out of the scene, as an asset is
		UnityEngine.Object.Destroy(m.FirePrefab);
		m.FirePosition = Enumerable.Range(0, 3).Select(i => Obj("FirePosition" + i, x: 1.6f * (i - 1), y: -1, z: 3).transform).ToArray();
		m.Temperature = Obj("Temperature").AddComponent<UISlider>();
		m.Score = Obj("Score").AddComponent<UILabel>();
		m.Click = new AudioClip { name = "Click" };
		m.burn = new AudioClip { name = "burn" };
		m.MoveTarget = Obj("MoveTarget").transform;
		m.PanelOver = Obj("PanelOver", y: 3);
		Obj("Best", m.PanelOver).AddComponent<UILabel>();
		Obj("Score", m.PanelOver).AddComponent<UILabel>();
		UiButtonOver over = m.PanelOver.AddComponent<UiButtonOver>();
		foreach (string name in new[] { "Rate", "Back", "NotMe", "Restart" })
			Button(m.PanelOver, name, over, "Click" + name);
		over.PanelQuit = QuitPanel(over);
	}
}
