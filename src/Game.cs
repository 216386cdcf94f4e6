using UnityEngine;

/// <summary>
/// Gives every script the game's shared parts, taken from its own object when it awakes.
/// </summary>
public class Game : MonoBehaviour
{
	public static ScreenController ScreenController { get; private set; }
	public static DatabaseManager DatabaseManager { get; private set; }
	public static GameConfiguration Configuration { get; private set; }
	public static Sound Sound { get; private set; }
	public static Settings Settings { get; private set; }
	public static Factory Factory { get; private set; }

	void Awake ()
	{
		ScreenController = GetComponent<ScreenController> ();
		DatabaseManager = GetComponent<DatabaseManager> ();
		Configuration = GetComponent<GameConfiguration> ();
		Sound = GetComponent<Sound> ();
		Settings = new Settings ();
		Factory = GetComponent<Factory> ();
	}
}
