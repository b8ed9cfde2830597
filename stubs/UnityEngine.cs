// Stand-in for the Unity engine (UnityEngine, Unity 4 API): the scene objects and components that
// src/ calls, and the frame loop (Engine) that example/ drives. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null tests false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; any other Object throws on the cast, while
			// Unity copies it.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			return copy;
		}

		// destroys the object with its children; their coroutines end
		public static void Destroy(Object o)
		{
			// Removal happens at once, and a component passed in throws on the cast; Unity
			// destroys later in the frame and removes only that component.
			GameObject go = (GameObject)o;
			go.transform.parent = null;
			go.Remove();
		}

		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keep = true; }
	}

	public class GameObject : Object
	{
		// the scene's live objects, oldest first
		public static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		internal bool keep, dead;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		// searches active objects only, this one first
		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy)
				return null;
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Compares whole names only; Unity's Find also accepts a path with '/'.
		/// </summary>
		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }

		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently; Unity by default logs an error when
			// nothing receives the message.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(methodName, value);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject go = new GameObject(name);
			go.active = active;
			go.transform.position = transform.position;
			go.transform.rotation = transform.rotation;
			go.transform.parent = parent;
			foreach (Component c in components.Skip(1))
			{
				Component k = c.Clone();
				k.gameObject = go;
				go.components.Add(k);
			}
			foreach (Transform t in transform.children)
				t.gameObject.Copy(go.transform);
			return go;
		}

		internal void Remove()
		{
			dead = true;
			all.Remove(this);
			foreach (Transform t in transform.children)
				t.gameObject.Remove();
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// a box facing the camera, size wide and high
	public class Collider : Behaviour
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer r = (Renderer)base.Clone();
			r.material = new Material { mainTexture = material.mainTexture };
			return r;
		}
	}

	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}

	// keeps world positions and rotations; moving or turning it moves and turns its children
	public class Transform : Component
	{
		Vector3 pos;
		Quaternion rot = Quaternion.identity;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position { get { return pos; } set { Move(value - pos); } }
		public Quaternion rotation { get { return rot; } set { Turn(pos, value * Quaternion.Inverse(rot)); } }

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
			}
		}

		void Move(Vector3 d)
		{
			pos = pos + d;
			foreach (Transform t in children)
				t.Move(d);
		}

		void Turn(Vector3 point, Quaternion q)
		{
			pos = point + q * (pos - point);
			rot = q * rot;
			foreach (Transform t in children)
				t.Turn(point, q);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) { Turn(point, Quaternion.AngleAxis(angle, axis)); }

		// a path of child names joined by '/', inactive children included
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if (t != null)
					t = t.children.Find(c => c.name == part);
			return t;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine { public IEnumerator e; public float until; public int frame; }

		internal bool started;
		List<Routine> routines = new List<Routine>();

		public static void print(object message) { Console.WriteLine(message); }

		// runs to the first yield now; null waits a frame, WaitForSeconds waits game time
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing here, where Unity returns a Coroutine.
			Routine r = new Routine { e = routine };
			routines.Add(r);
			Step(r);
		}

		void Step(Routine r)
		{
			if (!r.e.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds w = r.e.Current as WaitForSeconds;
			r.until = Time.time + (w == null ? 0 : w.seconds);
			r.frame = Engine.frameCount;
		}

		// an inactive object's coroutines end
		internal void Resume()
		{
			if (!gameObject.activeInHierarchy)
				routines.Clear();
			foreach (Routine r in routines.ToArray())
				if (r.frame < Engine.frameCount && Time.time + 0.0001f >= r.until)
					Step(r);
		}

		internal void Call(string method, object value)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal override Component Clone()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.started = false;
			b.routines = new List<Routine>();
			return b;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	// the frame loop: example/ sets Build to make a scene's objects, loads a level and runs frames
	public static class Engine
	{
		public static Action<string> Build;
		public static int frameCount;

		public static void Frame()
		{
			if (Application.next != null)
				Load(Application.next);
			MonoBehaviour[] list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (!b.started && Live(b))
				{
					b.started = true;
					b.Call("Start", null);
				}
			foreach (MonoBehaviour b in list)
				if (b.started && Live(b))
					b.Call("Update", null);
			foreach (MonoBehaviour b in Behaviours())
				b.Resume();
			frameCount++;
			Time.time += Time.deltaTime;
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
			Input.touches = new Touch[0];
		}

		// a fresh run: no objects, preferences, scores, time or input
		public static void Reset()
		{
			GameObject.all.Clear();
			PlayerPrefs.DeleteAll();
			Social.localUser = new LocalUser();
			Social.scores.Clear();
			Application.next = null;
			Application.quit = false;
			Time.time = frameCount = 0;
		}

		static MonoBehaviour[] Behaviours() { return GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		static bool Live(MonoBehaviour b) { return b.enabled && !b.gameObject.dead && b.gameObject.activeInHierarchy; }

		static void Load(string level)
		{
			Application.next = null;
			foreach (GameObject g in GameObject.all.ToArray())
				if (!g.root.keep)
					g.Remove();
			Application.loadedLevelName = level;
			Console.WriteLine("scene " + level);
			Build(level);
		}
	}
}
