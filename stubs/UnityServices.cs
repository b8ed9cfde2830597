// Stand-in for the Unity engine's (UnityEngine, Unity 4 API) maths, input, camera and raycast,
// application, preferences, randomness, logging, the Android bridge and Social, as src/ calls them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		System.Numerics.Quaternion q;

		Quaternion(System.Numerics.Quaternion q) { this.q = q; }

		public float w { get { return q.W; } }
		public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(axis.x, axis.y, axis.z), angle * (float)Math.PI / 180));
		}

		public static Quaternion Inverse(Quaternion r) { return new Quaternion(System.Numerics.Quaternion.Inverse(r.q)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }

		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			System.Numerics.Vector3 t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02, while Unity's changes with the frame rate.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// example/ sets what the player does for one frame
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only button 0 is ever down here, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// looks along +z from z = -10: a screen point stands for the same x and y in the world
	public class Camera
	{
		public static Camera main = new Camera();
		/// <summary>
		/// Ignores the camera's own settings; Unity builds the ray from the camera's projection and
		/// place.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10), new Vector3(0, 0, 1)); }
	}

	public static class Physics
	{
		// the nearest enabled collider in front of the ray's origin whose box holds its x and y
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// The ray's direction is not used and colliders are unrotated boxes, unlike Unity's
			// test against each collider's real shape.
			hitInfo = new RaycastHit();
			Vector3 o = ray.origin;
			foreach (GameObject g in GameObject.all)
			{
				Collider c = g.collider;
				Vector3 p = g.transform.position;
				if (c != null && c.enabled && g.activeInHierarchy && p.z > o.z && Math.Abs(p.x - o.x) <= c.size.x / 2 && Math.Abs(p.y - o.y) <= c.size.y / 2
					&& (hitInfo.collider == null || p.z < hitInfo.collider.transform.position.z))
					hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		// loaded at the start of the next frame
		public static string next;
		public static bool quit;

		public static void LoadLevel(string name) { next = name; }
		public static void Quit() { quit = true; }
	}

	// kept in memory for the run
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// the app's Java side is not rebuilt: a call is printed
	public class AndroidJavaObject
	{
		string javaName;

		public AndroidJavaObject(string name) { javaName = name; }

		/// <summary>
		/// Returns an object named after the field instead of reading a Java static field as Unity
		/// does.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
		public void Call(string methodName, params object[] args) { Console.WriteLine(javaName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// the sign-in service is not rebuilt: the local player is signed in when asked
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	// the leaderboard is kept in memory for the run
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		internal static List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			// Every report is kept and succeeds with no sign-in check; Unity's can report failure.
			scores.Add(new KeyValuePair<string, long>(board, score));
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("leaderboard:" + string.Concat(scores.OrderByDescending(s => s.Value).Select(s => " " + s.Key + " " + s.Value)));
		}
	}
}
