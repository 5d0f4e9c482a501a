// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): the members these scripts call, and Host.Click, the input that Unity's player does.
using System;

namespace UnityEngine.Events {

	public class UnityEvent {
		Action listeners;
		public void AddListener (Action call) => listeners += call;
		public void Invoke () => listeners?.Invoke ();
	}

	public class UnityEvent<T0> {
		Action<T0> listeners;
		public void AddListener (Action<T0> call) => listeners += call;
		public void Invoke (T0 value) => listeners?.Invoke (value);
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem {
		public static EventSystem current { get; } = new EventSystem ();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Text : MonoBehaviour {
		public string text = "";
	}

	/// <summary>Setting isOn to a new value fires onValueChanged, as in Unity.</summary>
	public class Toggle : MonoBehaviour {
		bool on = true;
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
		public bool isOn {
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Button : MonoBehaviour {
		public readonly UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine {
	using UnityEngine.UI;
	using UnityEngine.EventSystems;

	public static partial class Host {
		/// <summary>
		/// A click on an active object: a toggle flips; an enabled button becomes the selected object,
		/// then its listeners run. Each click is followed by a frame.
		/// </summary>
		public static void Click (GameObject target) {
			if (target.activeSelf && target.GetComponent<Toggle> () is Toggle toggle)
				toggle.isOn = !toggle.isOn;
			if (target.activeSelf && target.GetComponent<Button> () is Button button && button.enabled) {
				EventSystem.current.currentSelectedGameObject = target;
				button.onClick.Invoke ();
			}
			Frame ();
		}
	}
}
