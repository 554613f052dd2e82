// Stand-in for the Unity engine's UI components (not the engine): nothing is drawn.
namespace UnityEngine.UI
{
	/// <summary>
	/// UI components only hold their fields; SetNativeSize does nothing, unlike Unity's resize to
	/// the sprite.
	/// </summary>
	public class Text : MonoBehaviour { public string text = ""; }

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public void SetNativeSize() { }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
		public UnityEngine.Events.UnityEvent<bool> onValueChanged = new UnityEngine.Events.UnityEvent<bool>();
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		System.Action listeners;
		public void AddListener(System.Action call) { listeners += call; }
		public void Invoke() { if (listeners != null) listeners(); }
	}

	public class UnityEvent<T>
	{
		System.Action<T> listeners;
		public void AddListener(System.Action<T> call) { listeners += call; }
		public void Invoke(T value) { if (listeners != null) listeners(value); }
	}
}
