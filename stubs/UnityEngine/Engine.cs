// Stand-in for the Unity engine's player loop (not the engine): frames, coroutines, scene loads,
// and the host controls that the example and the tests call (never the game's scripts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float until;
		internal int frame;
	}

	public static class Engine
	{
		// host: scene builders by build index, and the asset function behind Resources.Load
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static Func<string, Object> assets;
		public static Action<string> output = Console.WriteLine;
		public static Action<int> onLevelLoaded;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static int pendingLevel = -1;
		static int suspend;
		static bool makingAsset;
		static string lastError;
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static int frameCount;
		internal static GameObject downTarget, upTarget;

		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Kill(go);
			objects.Clear(); coroutines.Clear(); doomed.Clear(); nextFrame.Clear(); loaded.Clear();
			pendingLevel = -1; lastError = null;
			Time.Reset(); Input.Release(); PlayerPrefs.DeleteAll();
			AudioListener.volume = 1;
			PhotonNetwork.Disconnect(); PhotonNetwork.sent.Clear(); PhotonNetwork.opponentWaiting = false;
			UM_InAppPurchaseManager.Client = new UM_InAppPurchaseManager();
		}

		internal static void Register(GameObject go)
		{
			if (makingAsset) return;
			go.inScene = true;
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToArray())
				foreach (var go in Tree(child.gameObject)) yield return go;
		}

		// Awake, OnEnable and OnDisable follow activeInHierarchy and enabled
		internal static void Refresh(GameObject root, bool tree)
		{
			if (!root.inScene || suspend > 0 || root.destroyed) return;
			foreach (var go in tree ? Tree(root) : new[] { root })
				foreach (var c in go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (go.activeInHierarchy && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
					bool live = go.activeInHierarchy && b.enabledField && !go.destroyed;
					if (live == b.live) continue;
					b.live = live;
					Send(b, live ? "OnEnable" : "OnDisable");
				}
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (messages.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name) { m = candidate; break; }
			return messages[key] = m;
		}

		internal static void Send(MonoBehaviour b, string message)
		{
			var m = FindMessage(b.GetType(), message);
			if (m == null || m.GetParameters().Length > 0) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		internal static void Error(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message + " at " + e.TargetSite;
			// A message equal to the previous one is not printed again, unlike Unity, which logs
			// every exception.
			if (text != lastError) output(text);
			lastError = text;
		}

		// Instantiate: copies the tree, public fields, references into the tree point at the copies
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			suspend++;
			try
			{
				copy = Copy(source, null, map);
				foreach (var pair in map)
				{
					var from = pair.Key as Component;
					if (from == null || from is Transform) continue;
					CopyFields(from, pair.Value, map);
					if (from is Behaviour) ((Behaviour)pair.Value).enabledField = ((Behaviour)from).enabledField;
				}
				copy._name = source._name + "(Clone)";
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { suspend--; }
			Refresh(copy, true);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source._name);
			go.tag = source.tag; go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go; map[source.transform] = go.transform;
			Transform t = go.transform, s = source.transform;
			t.localPosition = s.localPosition; t.localScale = s.localScale; t.localEulerAngles = s.localEulerAngles;
			t.parentField = parent;
			if (parent != null) parent.children.Add(t);
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children) Copy(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			// Only public fields are copied here. Unity's Instantiate also copies private fields
			// marked SerializeField and skips public fields marked NonSerialized.
			foreach (var f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object)
			{
				Object found;
				return map.TryGetValue((Object)value, out found) ? found : value;
			}
			var array = value as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			// Lists and other classes from the core library fall through and stay shared by
			// reference with the original. Unity instead gives the clone its own copy of a
			// serialized List.
			if (value != null && value.GetType().IsSerializable && value.GetType().IsClass && value.GetType().Assembly != typeof(object).Assembly)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var list = go != null ? new List<Component>() : new List<Component> { (Component)obj };
			if (go != null) foreach (var g in Tree(go)) list.AddRange(g.components);
			foreach (var c in list)
			{
				var b = c as MonoBehaviour;
				if (b != null && b.live) { b.live = false; Send(b, "OnDisable"); }
				if (b != null && b.awoken) Send(b, "OnDestroy");
				c.destroyed = true;
			}
			if (go == null) { ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			foreach (var g in Tree(go)) { g.destroyed = true; objects.Remove(g); }
			if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Error(e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			var wait = co.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here. Yielding null, a nested coroutine or
			// any other value resumes it on the next frame, whereas Unity waits for a yielded
			// Coroutine to finish.
			co.until = wait != null ? Time.time + wait.seconds : 0;
			co.frame = frameCount;
		}

		// one frame: time, input, Start, mouse messages, Update, coroutines, destroys, level load
		public static void Frame()
		{
			frameCount++;
			Time.Advance();
			var calls = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (var b in Live()) if (!b.started) { b.started = true; Send(b, "Start"); }
			if (downTarget != null) foreach (var c in downTarget.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).live) Send((MonoBehaviour)c, "OnMouseDown");
			if (upTarget != null) foreach (var c in upTarget.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).live) Send((MonoBehaviour)c, "OnMouseUp");
			Input.Click();
			foreach (var b in Live()) if (b.live && b.started) Send(b, "Update");
			foreach (var call in calls) call();
			foreach (var co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.frame < frameCount && Time.time >= co.until) Step(co);
			}
			foreach (var d in doomed.ToArray())
				if (d.Value <= Time.time) { doomed.Remove(d); Kill(d.Key); }
			if (pendingLevel >= 0) LoadLevel();
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				foreach (var c in go.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) list.Add((MonoBehaviour)c);
			return list;
		}

		public static void LoadLevel(int level) { pendingLevel = level; LoadLevel(); }

		static void LoadLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (var go in objects.ToArray()) if (go.transform.parentField == null) Kill(go);
			objects.Clear(); coroutines.Clear(); doomed.Clear(); nextFrame.Clear();
			Time.timeSinceLevelLoad = 0;
			if (onLevelLoaded != null) onLevelLoaded(level);
			suspend++;
			try { scenes[level](); }
			finally { suspend--; }
			// objects wake in the order they were made
			foreach (var go in objects.ToArray()) Refresh(go, false);
		}

		internal static Object Load(string path)
		{
			Object found;
			if (loaded.TryGetValue(path, out found)) return found;
			if (assets != null)
			{
				bool was = makingAsset;
				makingAsset = true;
				suspend++;
				try { found = assets(path); }
				finally { suspend--; makingAsset = was; }
			}
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if (found == null && System.IO.File.Exists(file)) found = new TextAsset { text = System.IO.File.ReadAllText(file) };
			if (found != null) loaded[path] = found;
			return found;
		}

		// host controls: run time, tap, drag, key
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds * 30); i++) Frame();
		}

		// a UI object gets its listeners; any other is tapped where it stands on screen, as a finger would
		public static void Tap(GameObject target)
		{
			if (IsUI(target)) { Press(Vector3.zero, true, null, target); return; }
			Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
			Tap(point.x, point.y);
		}

		public static void Tap(float x, float y)
		{
			Press(new Vector3(x, y, 0), false, Physics.ObjectAt(new Vector3(x, y, 0)), null);
		}

		static void Press(Vector3 point, bool ui, GameObject target, GameObject clicked)
		{
			Input.Hold(point, ui);
			Input.down = true;
			downTarget = target;
			Frame();
			Input.down = false; Input.up = true;
			downTarget = null; upTarget = target;
			Input.clicked = ui ? clicked : null;
			Frame();
			upTarget = null;
			Input.Release();
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Input.Hold(new Vector3(x1, y1, 0), false);
			Input.down = true;
			Frame();
			Input.down = false;
			for (int i = 1; i <= 10; i++)
			{
				Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f, 0);
				Input.up = i == 10;
				Frame();
			}
			Input.Release();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
			Input.key = KeyCode.None;
		}

		internal static bool IsUI(GameObject go)
		{
			foreach (var c in go.components) if (c.GetType().Namespace == "UnityEngine.UI") return true;
			return false;
		}
	}
}
