// Stand-in for the Unity engine's runtime services (not the engine): time, input, camera,
// physics queries, resources, preferences, sound and rendering components that draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Runtime services imitate Unity's. Each frame of Time.Advance is a fixed timeScale/30 seconds
	/// rather than measured time. The screen is always 1280 by 720 and the platform is always
	/// Android. PlayerPrefs holds only ints, in memory. The camera is orthographic, and it ignores
	/// its rotation.
	/// </summary>
	public enum KeyCode { None, Space }
	public enum RuntimePlatform { Android, IPhonePlayer }
	public class HideInInspector : System.Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		public static float timeSinceLevelLoad;
		internal static void Advance() { deltaTime = timeScale / 30f; time += deltaTime; timeSinceLevelLoad += deltaTime; }
		internal static void Reset() { timeScale = 1; deltaTime = time = timeSinceLevelLoad = 0; }
	}

	public struct Touch { public int fingerId; }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, up, touching, overUI;
		internal static KeyCode key;
		internal static GameObject clicked;
		internal static void Hold(Vector3 point, bool ui) { mousePosition = point; touching = true; overUI = ui; }
		internal static void Release() { down = up = touching = overUI = false; clicked = null; key = KeyCode.None; }
		internal static void Click()
		{
			if (clicked == null || !clicked.activeInHierarchy) return;
			var button = clicked.GetComponent<UI.Button>();
			if (button != null && button.interactable) button.onClick.Invoke();
			var toggle = clicked.GetComponent<UI.Toggle>();
			if (toggle != null) { toggle.isOn = !toggle.isOn; toggle.onValueChanged.Invoke(toggle.isOn); }
		}
		/// <summary>
		/// The button argument is ignored: any button reads the one shared down flag, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKey(KeyCode k) { return key == k; }
		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!touching || index != 0) throw new System.ArgumentException("Index out of bounds.");
			return new Touch();
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		// no renderer here: a blank picture
		public static void CaptureScreenshot(string filename)
		{
			System.IO.File.WriteAllBytes(filename, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.output(message + ""); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public class TextAsset : Object { public string text; }

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Load(path); }
		public static void UnloadUnusedAssets() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2 + Screen.width / 2f, (p.y - c.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth, c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// the nearest enabled box on the masked layers that a ray along +z meets; a box scaled to zero is met by none
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (var box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 s = box.transform.lossyScale, c = box.transform.position + Vector3.Scale(s, box.center);
				Vector3 half = Vector3.Scale(s, box.size) / 2;
				float front = c.z - System.Math.Abs(half.z), t = front - ray.origin.z;
				if (System.Math.Abs(ray.origin.x - c.x) >= System.Math.Abs(half.x) || System.Math.Abs(ray.origin.y - c.y) >= System.Math.Abs(half.y) || t < 0 || t > best) continue;
				best = t;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, front);
				hit.collider = box;
			}
			return hit.collider != null;
		}

		// the object that a tap on this screen point lands on: a 2D collider first, then a box
		internal static GameObject ObjectAt(Vector3 screen)
		{
			if (Camera.main == null) return null;
			RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(screen), Vector2.zero, Mathf.Infinity, -1);
			if (hit2D.collider != null) return hit2D.collider.gameObject;
			RaycastHit hit;
			return Raycast(Camera.main.ScreenPointToRay(screen), out hit, Mathf.Infinity, -1) ? hit.collider.gameObject : null;
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		internal override bool Contains(Vector2 p)
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, offset);
			return System.Math.Abs(p.x - c.x) < System.Math.Abs(size.x * s.x) / 2 && System.Math.Abs(p.y - c.y) < System.Math.Abs(size.y * s.y) / 2;
		}
	}
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		internal override bool Contains(Vector2 p)
		{
			bool inside = false;
			Vector3 s = transform.lossyScale, o = transform.position;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				float xi = o.x + points[i].x * s.x, yi = o.y + points[i].y * s.y, xj = o.x + points[j].x * s.x, yj = o.y + points[j].y * s.y;
				if ((yi > p.y) != (yj > p.y) && p.x < (xj - xi) * (p.y - yi) / (yj - yi) + xi) inside = !inside;
			}
			return inside;
		}
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		// the enabled collider on the masked layers that holds the point, nearest the camera
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D { point = origin };
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(origin)
					&& (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
					hit.collider = c;
			return hit;
		}
	}

	public static class AudioListener { public static float volume = 1; }
	public class AudioClip : Object { }
	// no sound device: nothing is heard
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set, while Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width, float height) { _name = name; bounds.size = new Vector3(width, height, 0); }
	}
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component { public string text; }
	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state;
		public void Play(string stateName) { state = stateName; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public bool IsPointerOverGameObject() { return Input.touching && Input.overUI; }
		/// <summary>
		/// pointerId is ignored, unlike Unity.
		/// </summary>
		public bool IsPointerOverGameObject(int pointerId) { return IsPointerOverGameObject(); }
	}
}
