// Stand-in for the Unity engine: only the members the game's scripts call, and the frame a host plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal static List<(float at, Action act)> later = new();
		internal static void Later(float t, Action act) => later.Add((Time.time + t, act));
		/// <summary>
		/// Only a null reference is false here, unlike Unity, where a destroyed object also tests
		/// false; after Destroy an object still tests true in this stub.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original;
			// The clone is always active, unlike Unity, where a clone of an inactive original
			// starts inactive.
			var g = new GameObject { tag = o.tag };
			g.parts = o.parts.Select(c => (Component)c.MemberwiseClone()).ToList();
			g.parts.ForEach(c => c.gameObject = g);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		public static void Destroy(Object obj, float t) => Later(t, () => GameObject.scene.Remove((GameObject)obj));
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new();
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> parts = new();

		public GameObject() {
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.active && g.tag == tag);
		public void SetActive(bool value) => active = value;
		public void SetActiveRecursively(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			parts.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value) {
			foreach (var m in parts.OfType<MonoBehaviour>().ToList())
				if (m.Call(methodName, value) is IEnumerator e) m.StartCoroutine(e);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent(string typeName) => gameObject.parts.Find(c => c.GetType().Name == typeName);
	}

	public class MonoBehaviour : Component {
		bool started;
		public static void print(object message) => Console.WriteLine(message);
		/// <summary>
		/// Type.GetMethod(string) finds public methods only, so a private Start, Update or message
		/// handler is skipped here, while Unity calls them.
		/// </summary>
		internal object Call(string name, params object[] args) => GetType().GetMethod(name)?.Invoke(this, args);

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
		}

		// One frame: Start once, then Update, on each script of each active object; then what is due runs.
		public static void Frame() {
			foreach (var g in GameObject.scene.ToList())
				if (g.active)
					foreach (var m in g.parts.OfType<MonoBehaviour>().ToList()) {
						if (!m.started) { m.started = true; m.Call("Start"); }
						m.Call("Update");
					}
			// Time moves by a fixed 0.02 s per frame, unlike Unity, where deltaTime follows the
			// real frame time.
			Time.time += Time.deltaTime;
			foreach (var l in later.ToList())
				if (l.at <= Time.time) { later.Remove(l); l.act(); }
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up => rotation * new Vector3(0, 1, 0);
		public void Translate(float x, float y, float z) => position = TransformPoint(new Vector3(x, y, z));
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
	}

	public struct Vector3(float x, float y, float z) {
		public float x = x, y = y, z = z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Quaternion(float x, float y, float z, float w) {
		public float x = x, y = y, z = z, w = w;
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Turns about z, then x, then y, as Unity does.
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

		static Quaternion Turn(float degrees, float x, float y, float z) {
			float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time {
		public static float deltaTime = 0.02f, time;
	}

	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static KeyCode down;
		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	// Saved to a file in the working folder, to outlive a restart.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new();
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		public static int GetInt(string key, int defaultValue) => int.TryParse(GetString(key, null), out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static string GetString(string key, string defaultValue) => Prefs.GetValueOrDefault(key, defaultValue);
		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
	}

	// The world's one collider is flat ground at y = 0.
	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			float d = -origin.y / direction.y;
			hitInfo = new RaycastHit { point = origin + direction * d };
			return d >= 0 && d <= maxDistance;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	// The tyre is not simulated: the host sets the ground hit.
	public class WheelCollider : Component {
		public Vector3 center;
		public float suspensionDistance, radius, steerAngle, rpm;
		public WheelHit hit;
		public void GetGroundHit(out WheelHit hit) => hit = this.hit;
	}

	public struct WheelHit {
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WaitForSeconds(float seconds) {
		public float seconds = seconds;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioClip : Object { }
	public class GUISkin : Object { }
	public class ConfigurableJoint : Component { }
}
