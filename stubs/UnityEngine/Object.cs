// Stand-in for the Unity engine's object model (not the engine): objects, components, messages.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and transforms imitate Unity's. Transform.position applies parent
	/// offsets and scales but ignores rotation, unlike Unity. Transform.rotation returns the local
	/// angles rather than the world rotation. SetParent keeps the world position only, whereas
	/// Unity also keeps world rotation and scale.
	/// </summary>
	public class Object
	{
		internal string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject._name : _name; }
			set { if (this is Component) ((Component)this).gameObject._name = value; else _name = value; }
		}

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			// newest first, as Unity returns them
			for (int i = Engine.objects.Count - 1; i >= 0; i--)
				if (Engine.objects[i].activeInHierarchy)
					foreach (var c in Engine.objects[i].components)
						if (c is T) found.Add((T)(Object)c);
			return found.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { var all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool activeField = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			_name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Refresh(this, false);
			return c;
		}

		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy { get { return activeField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (activeField == value) return;
			activeField = value;
			Engine.Refresh(this, true);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c is T) return c as T;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			return components.FindAll(c => c is T).ConvertAll(c => c as T).ToArray();
		}
		public T GetComponentInChildren<T>() where T : class
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			foreach (var go in Engine.Tree(this))
				if (go.activeInHierarchy)
					foreach (var c in go.components) if (c is T) found.Add(c as T);
			return found.ToArray();
		}

		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (var go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && t.name == names[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; if (go != null) Engine.Refresh(go, false); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((System.Collections.IEnumerator)Engine.FindMessage(GetType(), methodName).Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentField; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + Vector3.Scale(parentField.lossyScale, localPosition); }
			set
			{
				if (parentField == null) { localPosition = value; return; }
				Vector3 s = parentField.lossyScale, d = value - parentField.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Quaternion rotation { get { return new Quaternion(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }

		public void Rotate(Vector3 eulers) { localEulerAngles = Quaternion.Wrap(localEulerAngles + eulers); }

		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			position = world;
		}
	}
}
