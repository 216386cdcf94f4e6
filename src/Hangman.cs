using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class Hangman : MonoBehaviour
{
	// One stage per number of errors, from none.
	public Sprite[] sprites;
	public Sprite additionalSprite;

	// Set by the game screen from the error limit.
	public bool useAdditionalSprite;

	public void Reset ()
	{
		SetNumErrors (0);
	}

	/// <summary>
	/// Past the last stage, the extra sprite shows, when the game uses it.
	/// </summary>
	public void SetNumErrors (int numErrors)
	{
		GetComponent<Image> ().sprite = (useAdditionalSprite && numErrors >= sprites.Length) ? additionalSprite : sprites [numErrors];
	}
}
