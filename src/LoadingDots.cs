/*
 * Animates child images as loading dots. Each step shows the first index dots at their original
 * alpha and hides the rest, stepping every delay seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingDots : MonoBehaviour
{
	public float delay = 0.5f;

	private Image[] dots;
	private float[] dotsAlpha;

	/// <summary>
	/// index is kept across disable, so a restarted animation continues where it stopped.
	/// </summary>
	private int index;

	private Coroutine animationCoroutine;

	void Start()
	{
		dots = GetComponentsInChildren<Image>();

		dotsAlpha = new float[dots.Length];

		for (int i = 0; i < dots.Length; i++) {
			dotsAlpha [i] = dots [i].color.a;
		}

		animationCoroutine = StartCoroutine(AnimateDots(delay));
	}

	void OnEnable()
	{
		// Start runs only once, so a re-enabled object restarts the animation here.
		if (dots != null) {
			animationCoroutine = StartCoroutine(AnimateDots(delay));
		}
	}

	void OnDisable()
	{
		StopCoroutine (animationCoroutine);
	}

	private IEnumerator AnimateDots(float delay)
	{
		while (true) {
			ShowDots (index);

			index++;

			// With 3 dots, index runs 0, 1, 2, 3 and then wraps, so the cycle includes both no
			// dots and all dots.
			if (index > dots.Length) {
				index = 0;
			}
			yield return new WaitForSeconds (delay);
		}
	}

	private void ShowDots(int visibleDots)
	{
		for (int i = 0; i < dots.Length; i++) {
			Color color = dots [i].color;
			color.a = (i < visibleDots) ? dotsAlpha [i] : 0;

			dots [i].color = color;
		}
	}
}
