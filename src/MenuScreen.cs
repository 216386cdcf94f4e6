using DG.Tweening;
using UnityEngine;

/// <summary>
/// A screen that slides in over the canvas width; it stays active while off the canvas.
/// </summary>
public class MenuScreen : MonoBehaviour
{
	public float slideTime = 0.3f;

	public virtual void BeginShow ()
	{
	}

	/// <summary>
	/// Called once the screen has fully slid in.
	/// </summary>
	public virtual void OnShowed ()
	{
	}

	public virtual void OnBack ()
	{
	}

	/// <summary>
	/// Enters from the right, or from the left when going back.
	/// </summary>
	public void Show (bool back)
	{
		BeginShow ();

		Slide (back ? -1 : 1, 0).OnComplete (OnShowed);
	}

	public void Hide (bool back)
	{
		Slide (0, back ? 1 : -1);
	}

	private Tweener Slide (float fromScreens, float toScreens)
	{
		float width = FindObjectOfType<ScreenSizeScaler> ().ReferenceWidth;
		RectTransform rectTransform = GetComponent<RectTransform> ();

		rectTransform.anchoredPosition = rectTransform.anchoredPosition.SetX (fromScreens * width);

		return rectTransform.DOAnchorPosX (toScreens * width, slideTime);
	}
}
