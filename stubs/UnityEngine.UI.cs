// Stand-in for Unity's UI package (UnityEngine.UI): the components the game's screens use. Nothing is
// drawn; a host reads their state and presses buttons.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform) transform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 30;

		/// <summary>
		/// Estimated from the text's length, since nothing is rendered.
		/// </summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.6f; } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent ();

		/// <summary>
		/// A press from the host; it reaches onClick only while the button is interactable.
		/// </summary>
		public void Press ()
		{
			if (interactable) {
				onClick.Invoke ();
			}
		}
	}

	public class HorizontalOrVerticalLayoutGroup : MonoBehaviour
	{
		public float spacing;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class LayoutElement : MonoBehaviour
	{
		public float minHeight;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution;
	}
}
