/*
 * Plays the click, win and loss clips as one-shots on the object's AudioSource, unless
 * Game.Settings has sound turned off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Sound : MonoBehaviour
{
	public AudioClip clickClip;
	public AudioClip wonClip;
	public AudioClip lostClip;

	public void PlayClick ()
	{
		Play (clickClip);
	}

	public void PlayWon ()
	{
		Play (wonClip);
	}

	public void PlayLost ()
	{
		Play (lostClip);
	}

	private void Play (AudioClip clip)
	{
		if (Game.Settings.SoundEnabled) {
			GetComponent<AudioSource> ().PlayOneShot (clip);
		}
	}
}
