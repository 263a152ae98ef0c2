// Stand-in for the game engine's player loop: lifecycle calls by reflection, coroutines, deferred
// Destroy, scene loading and the object cloning of Instantiate. Not part of the engine's API: the
// start program and the tests drive it through Frame, Advance, Click and PressKey.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static int buildingAsset;
		internal static int cloning;
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public const float FrameTime = 1f / 30f;

		/// <summary>Runs one frame: Start, Update, coroutines, then destroys and a pending scene load.</summary>
		public static void Frame(float pDeltaTime = FrameTime)
		{
			Time.frameCount++;
			Time.time += pDeltaTime;
			Time.realtimeSinceStartup += pDeltaTime;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();

			foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
			{
				if (!Runs(b) || b.started) continue;
				b.started = true;
				Call(b, "Start");
			}
			// Start, Update and coroutines are all that run each frame: LateUpdate and
			// FixedUpdate, which Unity also calls, never run here.
			foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
			{
				if (Runs(b)) Call(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.steppedFrame == Time.frameCount) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.waiting != null && c.waiting()) continue;
				c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Advance(float pSeconds)
		{
			float until = Time.time + pSeconds;
			do { Frame(); } while (Time.time < until);
		}

		public static void Frames(int pCount)
		{
			for (int i = 0; i < pCount; i++) Frame();
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void PressKey(KeyCode pKey) { keysPressed.Add(pKey); }

		/// <summary>A pointer click on the object: every click handler on it is called.</summary>
		public static void Click(GameObject pTarget)
		{
			// A real click through the EventSystem goes only to the raycast target and skips
			// disabled components and inactive objects. Here every handler on the object is
			// called, with no raycast and no active or enabled check.
			foreach (IPointerClickHandler handler in pTarget.components.OfType<IPointerClickHandler>().ToList())
			{
				handler.OnPointerClick(new PointerEventData());
			}
		}

		/// <summary>The live objects of the scene and DontDestroyOnLoad, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.isAsset && !g.destroyed); } }

		/// <summary>Destroys every object and forgets scenes, time, prefs and cached assets.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.destroyed).ToList()) DestroyNow(g);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			keysPressed.Clear();
			keysDown.Clear();
			SceneManager.Reset();
			Resources.cache.Clear();
			Application.isQuitting = false;
			PlayerPrefs.Load();
		}

		internal static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
		}

		private static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy;
		}

		internal static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				List<Object> queue = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			SceneManager.LoadPending();
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c)
			{
				if (c is MonoBehaviour m && m.awoken)
				{
					if (m.isEnabled && c.gameObject.activeInHierarchy) Call(m, "OnDisable");
					Call(m, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			bool active = go.activeInHierarchy;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.isEnabled && active).ToList()) Call(m, "OnDisable");
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Call(m, "OnDestroy");
			foreach (Component comp in go.components) comp.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour m) || m.awoken) return;
			m.awoken = true;
			Call(m, "Awake");
			if (m.isEnabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		/// <summary>Called when the object's activeInHierarchy changed; walks its subtree.</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (cloning > 0) return;
			foreach (Component c in go.components.ToList())
			{
				if (!(c is MonoBehaviour m)) continue;
				if (nowActive)
				{
					if (!m.awoken) Awaken(m);
					else if (m.isEnabled) Call(m, "OnEnable");
				}
				else if (m.awoken && m.isEnabled) Call(m, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
			}
		}

		internal static void Call(Component c, string pMethod)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, pMethod), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(pMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, pMethod)] = method;
			}
			if (method == null) return;
			try
			{
				object result = method.Invoke(c, null);
				if (result is IEnumerator routine && c is MonoBehaviour m) m.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>
		/// Instantiate: clones the tree, copies serialized fields and points references into the tree
		/// at the clones; the clone wakes when it is active.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			cloning++;
			GameObject root;
			try
			{
				root = CloneNode(original, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
				{
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				}
			}
			finally { cloning--; }
			root.name = original.name + "(Clone)";
			if (root.activeInHierarchy) ActivationChanged(root, true);
			return root;
		}

		private static GameObject CloneNode(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name);
			clone.isAsset = false;
			clone.SetActive(original.activeSelf);
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach (Component c in original.components.Skip(1))
			{
				map[c] = clone.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)map[c]).isEnabled = b.isEnabled;
			}
			clone.transform.SetParent(parent, false);
			foreach (Transform child in original.transform.children) CloneNode(child.gameObject, clone.transform, map);
			return clone;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// Unlike Unity's serializer, this also copies private fields declared in this
					// stub assembly, and readonly fields, which Unity does not serialize.
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map));
				}
			}
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is UnityEventBase e) return e.Clone(map);
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CloneValue(item, map));
				return copy;
			}
			// A plain class, a Dictionary or any other reference kept here is shared with the
			// original. Unity would give the clone its own copy of a serializable class, or the
			// field's initializer for a type it does not serialize.
			return value;
		}
	}
}
