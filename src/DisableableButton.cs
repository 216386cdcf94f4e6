/*
 * Shows a button as on or off by swapping its image's sprite; the state itself is not stored here.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class DisableableButton : MonoBehaviour
{
	public Sprite enabledSprite;
	public Sprite disabledSprite;

	public bool Enabled {
		set {
			GetComponent<Image> ().sprite = value ? enabledSprite : disabledSprite;
		}
	}
}
