using UnityEngine;

/// <summary>
/// The game's settings; the defaults here are the game's own, the sprites come from the scene.
/// </summary>
public class GameConfiguration : MonoBehaviour
{
	public GameConfig gameConfig = new GameConfig ();
	public VisualConfig visualConfig = new VisualConfig ();
	public TextConfig textConfig = new TextConfig ();
}

[System.Serializable]
public class GameConfig
{
	[System.Serializable]
	public class SpecialCharacters
	{
		public char mainChar;
		public string specialChars;
	}

	public string keyboardChars = "abcdefghijklmnopqrstuvwxyz";
	public int keyboardColumns = 7;
	public int maxErrors = 8;

	// Accented letters are guessed through their main key.
	public SpecialCharacters[] specialChars = {
		new SpecialCharacters { mainChar = 'a', specialChars = "áàâä" },
		new SpecialCharacters { mainChar = 'c', specialChars = "ç" },
		new SpecialCharacters { mainChar = 'e', specialChars = "éèêë" },
		new SpecialCharacters { mainChar = 'i', specialChars = "íìîï" },
		new SpecialCharacters { mainChar = 'n', specialChars = "ñ" },
		new SpecialCharacters { mainChar = 'o', specialChars = "óòôö" },
		new SpecialCharacters { mainChar = 'u', specialChars = "úùûü" }
	};
}

[System.Serializable]
public class VisualConfig
{
	// Indexed by category id, the "all" category's visual first.
	public Sprite[] categoryButtons;
	public Sprite keyboardButton;
	public Sprite keyboardCorrectButton;
	public Sprite keyboardWrongButton;
	public Color keyboardButtonColor = new Color (0.2f, 0.2f, 0.2f);
	public Color keyboardButtonUsedColor = Color.white;
}

[System.Serializable]
public class TextConfig
{
	public string optionsPopUpTitle = "Paused";
	public string wonPopUpTitle = "You won!";
	public string lostPopUpTitle = "You lost";
}
