/*
 * Tracks the current screen and routes the device's back key to it. NavigateTo slides the current
 * screen out and the new one in, so SetStartingScreen must have set a current screen before the
 * first NavigateTo.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour
{
	public MainMenuScreen MainMenuScreen { get; set; }
	public CategoriesScreen CategoriesScreen { get; set; }
	public OnePlayerGameScreen OnePlayerGameScreen { get; set; }

	private MenuScreen currentScreen;

	void Update ()
	{
		// The device's back key goes to the screen shown.
		if (Input.GetKeyDown (KeyCode.Escape) && currentScreen != null) {
			currentScreen.OnBack ();
		}
	}

	public void SetStartingScreen (MenuScreen screen)
	{
		currentScreen = screen;
	}

	public void NavigateTo (MenuScreen screen, bool back)
	{
		currentScreen.Hide (back);

		currentScreen = screen;
		screen.Show (back);
	}
}
