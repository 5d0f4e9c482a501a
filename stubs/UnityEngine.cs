// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: the members these scripts call,
// kept in memory, and Host, a small frame loop doing the host's part that Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public GameObject (string name) {
			this.name = name;
			Host.objects.Add (this);
		}

		/// <summary>
		/// Unlike Unity, which calls OnEnable or OnDisable at once, this stub calls neither here:
		/// deactivating only clears each behaviour's mark, so the next frame that finds the object
		/// active calls OnEnable again.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
			if (!value)
				foreach (var behaviour in components.OfType<MonoBehaviour> ())
					behaviour.onEnableCalled = false;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public static GameObject Find (string name) => Host.objects.Find (o => o.activeSelf && o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awakeCalled, onEnableCalled, startCalled;

		public void Invoke (string methodName, float time) => Host.invokes.Add ((this, methodName, Time.time + time));

		public void StartCoroutine (IEnumerator routine) => Host.Resume (routine);

		internal void Call (string method) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static int loadedLevel { get; private set; }
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>Set by Quit, which here only records the request; the host reads it and ends.</summary>
		public static bool quitRequested;

		public static void LoadLevel (int index) {
			Host.objects.Clear ();
			Host.invokes.Clear ();
			Host.routines.Clear ();
			loadedLevel = index;
		}

		public static void Quit () => quitRequested = true;
	}

	public enum KeyCode { Escape }
	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft }
	public enum ScreenOrientation { Portrait, Landscape }

	public static class Input {
		/// <summary>
		/// A fixed, settable value here; in Unity it is read-only and follows the device.
		/// </summary>
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static bool GetKeyUp (KeyCode key) => Host.keysUp.Contains (key);
	}

	public static class Screen {
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play, Stop and Pause only set isPlaying here; no sound plays, and Pause keeps no
		/// position to resume from as Unity's does.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		public void Pause () => isPlaying = false;
	}

	/// <summary>
	/// The host's part: each frame calls Awake the first time an object is active, OnEnable each time
	/// it becomes active, Start before a behaviour's first Update, then Update; then due Invokes and
	/// coroutines run and Time.time moves on by a tenth of a second.
	/// </summary>
	public static partial class Host {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour behaviour, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)> ();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();

		public static IReadOnlyList<GameObject> Objects => objects;

		static IEnumerable<MonoBehaviour> Active () =>
			objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		public static void Frame () {
			foreach (var b in Active ()) {
				if (!b.awakeCalled) {
					b.awakeCalled = true;
					b.Call ("Awake");
				}
				if (b.enabled && !b.onEnableCalled) {
					b.onEnableCalled = true;
					b.Call ("OnEnable");
				}
			}
			foreach (var b in Active ().Where (b => b.enabled && !b.startCalled)) {
				b.startCalled = true;
				b.Call ("Start");
			}
			foreach (var b in Active ().Where (b => b.enabled && b.gameObject.activeSelf))
				b.Call ("Update");
			foreach (var due in invokes.Where (i => i.at <= Time.time).ToList ()) {
				invokes.Remove (due);
				due.behaviour.Call (due.method);
			}
			foreach (var due in routines.Where (r => r.at <= Time.time).ToList ()) {
				routines.Remove (due);
				Resume (due.routine);
			}
			keysUp.Clear ();
			Time.time += 0.1f;
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Wait (float seconds) {
			for (float end = Time.time + seconds; Time.time < end;)
				Frame ();
		}

		/// <summary>Releases a key for the next frame, so Input.GetKeyUp sees it once.</summary>
		public static void ReleaseKey (KeyCode key) {
			keysUp.Add (key);
			Frame ();
		}
	}
}
