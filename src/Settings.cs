/*
 * Holds whether sound is on, starting on, and posts every change under SoundChanged with the new
 * value.
 */
using Prime31.MessageKit;

public class Settings
{
	public bool SoundEnabled { get; private set; }

	public Settings ()
	{
		SoundEnabled = true;
	}

	public void ToggleSound ()
	{
		SoundEnabled = !SoundEnabled;

		MessageKit<bool>.post (MessageKey.SoundChanged, SoundEnabled);
	}
}
