/*
 * Shows a phrase as one pooled Text per character. Clear detaches and deactivates the current
 * children instead of destroying them, and SetPhrase clears before adding.
 */
using UnityEngine;
using UnityEngine.UI;

public class Phrase : MonoBehaviour
{
	public void SetPhrase (char[] phrase)
	{
		Clear ();

		for (int i = 0; i < phrase.Length; i++) {

			Text text = Game.Factory.phraseTextPool.Obtain() as Text;

			text.text = phrase [i].ToString ();
			text.transform.SetParent (transform, false);

			text.gameObject.SetActive (true);
		}
	}

	public void Clear ()
	{
		for (int i = transform.childCount - 1; i >= 0; i--) {

			Transform child = transform.GetChild (i);
			child.gameObject.SetActive (false);
			child.SetParent (null, false);
		}
	}
}
