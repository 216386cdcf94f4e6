/*
 * Mirrors the sound setting on a DisableableButton. It applies the setting on Start and on each
 * later enable, and follows SoundChanged messages until the object is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(DisableableButton))]
public class SoundButton : MonoBehaviour
{
	private DisableableButton button;

	private bool initialized = false;

	void Start ()
	{
		button = GetComponent<DisableableButton> ();

		OnSoundChanged (Game.Settings.SoundEnabled);

		Prime31.MessageKit.MessageKit<bool>.addObserver (MessageKey.SoundChanged, OnSoundChanged);

		initialized = true;
	}

	void OnEnable ()
	{
		// The button field is fetched in Start, so OnEnable acts only after initialization.
		if (initialized) {
			OnSoundChanged (Game.Settings.SoundEnabled);
		}
	}

	void OnDestroy ()
	{
		Prime31.MessageKit.MessageKit<bool>.removeObserver (MessageKey.SoundChanged, OnSoundChanged);
	}

	private void OnSoundChanged (bool enabled)
	{
		button.Enabled = enabled;
	}
}
