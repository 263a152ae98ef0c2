// Stand-in for the game engine's scene manager, event types, pointer events and UI kit (Text,
// Image, Button, InputField, Slider, ScrollRect, EventTrigger). Not the engine: plain working
// replacements for the members the game scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Scenes are builders that the host registers; a load runs at the end of the frame.</summary>
	public static class SceneManager
	{
		private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static string active = "";
		private static string pending;

		public static void RegisterScene(string pName, Action pBuilder) { builders[pName] = pBuilder; }

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		public static void LoadScene(string sceneName) { pending = sceneName; }

		internal static void Reset() { active = ""; pending = null; }

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.dontDestroy && !g.isAsset).ToList()) Engine.DestroyNow(g);
			active = name;
			builders[name]();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected List<Delegate> listeners = new List<Delegate>();

		/// <summary>Listeners bound to an object of the cloned tree are bound to its clone.</summary>
		internal UnityEventBase Clone(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.listeners = listeners.Select(d => d.Target is Object o && map.TryGetValue(o, out Object to) ? Delegate.CreateDelegate(d.GetType(), to, d.Method) : d).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventTrigger : MonoBehaviour, IPointerClickHandler
	{
		public virtual void OnPointerClick(PointerEventData eventData) { }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// Checks only activeInHierarchy. Unity's Button also requires the component to be enabled
		/// and interactable, and this stub's Selectable has no interactable flag.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (gameObject.activeInHierarchy) onClick.Invoke();
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		private float current;

		public float value
		{
			get { return current; }
			set
			{
				// Always clamps to 0 to 1 because this stub has no minValue or maxValue. Unity
				// clamps to the slider's own range and can also round to whole numbers.
				float clamped = Mathf.Clamp01(value);
				if (clamped == current) return;
				current = clamped;
				onValueChanged.Invoke(current);
			}
		}
	}

	public class ScrollRect : MonoBehaviour { }
}
