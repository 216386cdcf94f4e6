/*
 * At Awake, sets the canvas reference width to the tablet or phone value based on the diagonal
 * screen size, and broadcasts the chosen width as ScreenSizeChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.MessageKit;

[RequireComponent(typeof(CanvasScaler))]
public class ScreenSizeScaler : MonoBehaviour
{
	public float phoneWidth = 720;
	public float tabletWidth = 1200;

	public float ReferenceWidth { get; private set; }

	void Awake ()
	{
		CanvasScaler scaler = GetComponent<CanvasScaler> ();

		float width = 0;

		if (IsTablet ()) {
			width = tabletWidth;
		} else {
			width = phoneWidth;
		}

		scaler.referenceResolution = scaler.referenceResolution.SetX (width);

		ReferenceWidth = width;

		MessageKit<float>.post (MessageKey.ScreenSizeChanged, width);
	}

	private bool IsTablet ()
	{
		// The pixel diagonal divided by dpi gives inches; e.g. 1080x1920 at 440 dpi is about 5
		// inches, which counts as a phone.
		float size = Mathf.Sqrt (Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;

		Debug.Log ("Device size: " + size + " inches");

		return size >= 7;
	}
}
