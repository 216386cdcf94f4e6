public class MainMenuScreen : MenuScreen
{
	void Start ()
	{
		Game.ScreenController.MainMenuScreen = this;
	}

	// Use in the play button's onClick
	public void OnPlay ()
	{
		Game.ScreenController.NavigateTo (Game.ScreenController.CategoriesScreen, false);

		Game.Sound.PlayClick ();
	}
}
