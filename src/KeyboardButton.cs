/*
 * One keyboard key: it stores its character and a callback, forwards clicks to that callback, and
 * switches sprite, text color and interactability by state. Hide and Show blank and restore colors
 * without changing the state.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class KeyboardButton : MonoBehaviour
{
	public enum State
	{
		ACTIVE,
		WRONG,
		CORRECT
	}

	public delegate void SelectKey (char key);

	private char key;

	private Image image;
	private Button button;
	private Text text;
	private SelectKey selectKey;

	private State state;

	private Color imageColor;
	private Color textColor;

	public void Initialize (char key, SelectKey selectKey)
	{
		this.key = key;

		this.selectKey = selectKey;

		image = GetComponent <Image> ();
		button = GetComponent <Button> ();
		text = GetComponentInChildren<Text> ();

		text.text = key.ToString();

		// Stored so Show can restore the key's tint after Hide makes it transparent.
		imageColor = image.color;
		textColor = text.color;

		state = State.ACTIVE;
	}

	public void SetState (State state)
	{
		// An unchanged state returns early, so setting ACTIVE right after Initialize keeps the
		// prefab's own look.
		if (this.state == state) {
			return;
		}

		Sprite sprite;
		Color textColor;
		bool interactable;

		switch (state) {
		case State.WRONG:
			sprite = Game.Configuration.visualConfig.keyboardWrongButton;
			textColor = Game.Configuration.visualConfig.keyboardButtonUsedColor;
			interactable = false;
			break;

		case State.CORRECT:
			sprite = Game.Configuration.visualConfig.keyboardCorrectButton;
			textColor = Game.Configuration.visualConfig.keyboardButtonUsedColor;
			interactable = false;
			break;

		// ACTIVE falls to the default branch, which re-enables the key with the normal sprite and
		// color.
		default:
			sprite = Game.Configuration.visualConfig.keyboardButton;
			textColor = Game.Configuration.visualConfig.keyboardButtonColor;
			interactable = true;
			break;
		}

		image.sprite = sprite;
		// The textColor field keeps the state's color, so Show restores it after Hide.
		this.text.color = this.textColor = textColor;
		button.interactable = interactable;

		this.state = state;
	}

	public void Hide ()
	{
		image.color = Color.clear;
		text.color = Color.clear;
	}

	public void Show ()
	{

		image.color = imageColor;
		text.color = textColor;
	}

	// Use in the button's onClick
	public void OnClick ()
	{
		// Initialize must run first, or selectKey is null.
		selectKey (key);
	}
}
