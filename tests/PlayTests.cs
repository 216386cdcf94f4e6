/*
 * Plays the Hangman example through its scene and checks the text that the scene renders. Each
 * test builds a Scene, starts it, advances the engine, and feeds commands such as "click Play" or
 * "back" to Step, which returns the rendered screen. Helpers read the current phrase from the
 * one-player GameScreen by reflection, so the tests can work out which letters hit or miss in any
 * round. The assembly attribute makes the tests run one at a time because they all share one
 * static world.
 */
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Prime31.MessageKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game played through the example's scene as a player would.
/// </summary>
public class PlayTests
{
	public static Scene Menu ()
	{
		Scene scene = new Scene ();
		scene.Start ();
		// The loading test shows the menu in place by 1.4, so advancing by 2 leaves the returned
		// scene on the menu.
		Engine.RunFrames (2);
		return scene;
	}

	// Every phrase of the food category holds accented letters.
	private static Scene Food ()
	{
		Scene scene = Menu ();
		scene.Step ("click Play");
		scene.Step ("click food");
		return scene;
	}

	private static string Phrase {
		// Reads the private currentPhrase field by reflection, so it only makes sense once a round
		// is on the one-player screen. It reads the value live, so each new round gives a new
		// phrase.
		get { return (string) typeof (GameScreen).GetField ("currentPhrase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (Game.ScreenController.OnePlayerGameScreen); }
	}

	// The keys of the round's phrase, accents taken off.
	private static string Keys {
		// FormD splits an accented letter into its base letter and a combining mark, and
		// char.IsLetter drops the mark; Distinct keeps first-seen order, so "café" gives "cafe".
		get { return new string (Phrase.Normalize (NormalizationForm.FormD).Where (char.IsLetter).Distinct ().ToArray ()); }
	}

	private static string Misses {
		// Lowercase letters that are not in Keys, in alphabetical order; the comparison is
		// case-sensitive.
		get { return new string ("abcdefghijklmnopqrstuvwxyz".Except (Keys).ToArray ()); }
	}

	private static string Press (Scene scene, string keys)
	{
		// Aggregate ignores what it has gathered and keeps only the last Step's render, so the
		// result is the screen after the final key, or "" when keys is empty.
		return keys.Aggregate ("", (shown, key) => scene.Step ("click " + key));
	}

	[Fact]
	public void LoadingScreenLeavesForTheMenuAfterTheMinimumTime ()
	{
		Scene scene = new Scene ();
		int initialized = 0;
		// Subscribed before Start so the message posted while loading is caught.
		MessageKit.addObserver (MessageKey.AppInitialized, () => initialized++);
		scene.Start ();
		// At 0.4 only the title shows; by 0.9 a dot has appeared but the app is not yet
		// initialized; by 1.4 the menu shows and the message has been posted exactly once.
		Engine.RunFrames (0.4f);
		Assert.Equal ("Loading\n", scene.Render ());
		Engine.RunFrames (0.5f);
		Assert.Equal ("Loading\n●\n", scene.Render ());
		Assert.Equal (0, initialized);
		Engine.RunFrames (0.5f);
		Assert.Equal ("Hangman [Play]\n", scene.Render ());
		Assert.Equal (1, initialized);
	}

	[Theory]
	[InlineData (1080, 1920, 420, 720)]
	[InlineData (1600, 2560, 320, 1200)]
	public void CanvasWidthFitsPhonesAndTablets (int width, int height, float dpi, float canvasWidth)
	{
		Scene scene = new Scene (width, height, dpi);
		float posted = 0;
		MessageKit<float>.addObserver (MessageKey.ScreenSizeChanged, w => posted = w);
		scene.Start ();
		Assert.Equal (canvasWidth, posted);
	}

	[Fact]
	public void CategoriesOpenTheGameOnTheChosenOneAndBackLeaves ()
	{
		Scene scene = Menu ();
		Assert.Contains ("[all #0] [animals #1] [countries #2] [food #3]", scene.Step ("click Play"));
		Assert.StartsWith ("Hangman [Play]", scene.Step ("back"));
		scene.Step ("click Play");
		scene.Step ("click countries");
		// GetCategories leaves out "all", so countries, which is #2 on the menu, is element 1 of
		// that list.
		Assert.Contains (Phrase, Game.DatabaseManager.GetPhrases (Game.DatabaseManager.GetCategories () [1]));
	}

	[Fact]
	public void RoundIsWonThroughMainKeysAndLostWithThePhraseShown ()
	{
		Scene scene = Food ();
		// The hidden phrase is rendered with its characters space-separated and every word
		// character replaced by "_".
		Assert.Contains (Regex.Replace (string.Join (" ", Phrase.ToCharArray ()), @"\w", "_"), scene.Render ());
		string shown = scene.Step ("click " + Misses [0]);
		Assert.Contains ("[" + Misses [0] + "✗]", shown);
		Assert.Contains ("hangman 1", shown);
		shown = Press (scene, Keys);
		Assert.Contains ("[" + Keys [0] + "✓]", shown);
		Assert.Contains (string.Join (" ", Phrase.ToCharArray ()) + "\n", shown);
		Assert.Contains ("won face\nYou won! [Next] [Menu]\n♪ won, click", shown);

		scene = Menu ();
		// Set after the menu has started, and the round only begins afterwards, so this round lets
		// nine errors happen before it is lost.
		Game.Configuration.gameConfig.maxErrors = 9;
		scene.Step ("click Play");
		scene.Step ("click food");
		// Needs at least nine letters in Misses, or Substring throws.
		shown = Press (scene, Misses.Substring (0, 9));
		Assert.Contains (string.Join (" ", Phrase.ToCharArray ()) + "\n", shown);
		Assert.Contains ("hangman 9\n0 / 1\nlost face\nYou lost [Next] [Menu]\n♪ lost, click", shown);
	}

	[Fact]
	public void HintRevealsOneLetterOnceARound ()
	{
		Scene scene = Food ();
		Assert.Single (Regex.Matches (scene.Step ("click Hint"), "✓"));
		// A second hint in the same round leaves the count of ✓ marks at one.
		Assert.Single (Regex.Matches (scene.Step ("click Hint"), "✓"));
	}

	[Fact]
	public void NextRoundStartsAfreshAndTheScoreCounts ()
	{
		Scene scene = Food ();
		// Under the default limit, eight misses lose the round, which gives the score 0 / 1.
		Assert.Contains ("0 / 1", Press (scene, Misses.Substring (0, 8)));
		string shown = scene.Step ("click Next");
		Assert.DoesNotContain ("✗", shown);
		Assert.DoesNotContain ("You lost", shown);
		// Keys is read again for the new phrase; winning makes the score 1 / 2.
		Assert.Contains ("1 / 2", Press (scene, Keys));
	}

	[Fact]
	public void BackKeyPausesAndThenLeavesForTheMenu ()
	{
		Scene scene = Food ();
		Assert.Contains ("Paused [Resume] [Menu]", scene.Step ("back"));
		Assert.DoesNotContain ("Paused", scene.Step ("click Resume"));
		scene.Step ("click Pause");
		// While the game is paused, back goes to the menu instead of resuming.
		Assert.StartsWith ("Hangman [Play]", scene.Step ("back"));
	}

	[Fact]
	public void SoundOffSilencesTheGameAndTheButtonFollows ()
	{
		Scene scene = Food ();
		scene.Step ("back");
		Assert.EndsWith ("[Sound off]\n", scene.Step ("click Sound"));
		// With sound off, no "♪" line appears in the render.
		Assert.DoesNotContain ("♪", scene.Step ("click Resume"));
		scene.Step ("back");
		Assert.EndsWith ("[Sound on]\n♪ click\n", scene.Step ("click Sound"));
	}

	[Fact]
	public void PlayerNameTextShowsThePlayer ()
	{
		// Builds the badge by hand outside the scene, so its image, text and sprite must be set
		// before SetPlayer.
		PlayerNameText badge = new GameObject ().AddComponent<PlayerNameText> ();
		badge.image = badge.gameObject.AddComponent<Image> ();
		badge.text = badge.gameObject.AddComponent<Text> ();
		badge.secondPlayerSprite = new Sprite ();
		badge.SetPlayer (new Player (PlayerNumber.SECOND, "Ann"));
		Assert.Same (badge.secondPlayerSprite, badge.image.sprite);
		Assert.Equal ("Ann", badge.text.text);
	}

	[Fact]
	public void EditorPreviewsRebuildTheKeyboardAndLayTheScoreOut ()
	{
		Scene scene = Food ();
		scene.Step ("click " + Misses [0]);
		// The editor menu commands are run through Step; "Initialize UI" clears the wrong-key
		// marks and "Update UI" shows a placeholder score.
		Assert.DoesNotContain ("✗", scene.Step ("menu Initialize UI"));
		Assert.Contains ("10000 / 10000", scene.Step ("menu Update UI"));
	}
}
