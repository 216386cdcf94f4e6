/*
 * Checks the Round rules directly, without the scene, and then checks the Keyboard, Phrase and
 * DatabaseManager components inside a scene that PlayTests.Menu has started. StartedRound builds
 * rounds from the default GameConfig keyboard and special characters, so key handling matches
 * play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that play rests on.
/// </summary>
public class RuleTests
{
	private static Round StartedRound (string phrase, int maxErrors)
	{
		GameConfig config = new GameConfig ();
		Round round = new Round (phrase, maxErrors, config.keyboardChars.ToCharArray (), config.specialChars);
		round.Start ();
		return round;
	}

	[Fact]
	public void RoundCountsEachKeyOnceAndRevealsAccentsThroughTheirMainKey ()
	{
		// Only the five letters are hidden and "!" shows from the start.
		Round round = StartedRound ("Ñandú!", 8);
		Assert.Equal ("_____!", new string (round.FoundPhrase));
		// '1' is ignored without counting as an error, the second x is not counted again, and n
		// reveals both Ñ (shown as ñ) and n.
		foreach (char key in "1xxnn") {
			round.UseChar (key);
		}
		Assert.Equal ("ñ_n__!", new string (round.FoundPhrase));
		Assert.Equal (new[] { 'x' }, round.WrongChars);
		Assert.Equal (new[] { 'n' }, round.CorrectChars);
		Assert.Equal (1, round.NumErrors);
	}

	[Fact]
	public void RoundIsLostOnTheErrorThatReachesTheLimitAndThenIgnoresKeys ()
	{
		Round round = StartedRound ("ab", 2);
		round.UseChar ('x');
		Assert.Equal (Round.State.ACTIVE, round.RoundState);
		// The second error reaches the limit of 2, and any key pressed after the loss changes
		// nothing.
		round.UseChar ('y');
		Assert.Equal (Round.State.LOST, round.RoundState);
		round.UseChar ('a');
		Assert.Equal ("__", new string (round.FoundPhrase));
	}

	[Fact]
	public void PhraseWithoutLettersIsWonAtStart ()
	{
		GameConfig config = new GameConfig ();
		Round round = new Round ("2 + 2", 8, config.keyboardChars.ToCharArray (), config.specialChars);
		bool changed = false;
		// Subscribed before Start because the round is won, and the change raised, inside Start
		// itself.
		round.OnChangedEvent += () => changed = true;
		round.Start ();
		Assert.Equal (Round.State.WON, round.RoundState);
		Assert.True (changed);
	}

	[Fact]
	public void KeyboardLaysOutRowsWithSpacingAndRevealsDiagonals ()
	{
		PlayTests.Menu ();
		Keyboard keyboard = Object.FindObjectOfType<Keyboard> ();
		keyboard.Create ("abcdefghijklmnopqrstuvwxyz".ToCharArray (), 5);
		// 26 keys at 5 per row need 6 rows, since 5 × 5 + 1 = 26.
		Assert.Equal (6, keyboard.transform.childCount);
		Assert.Equal (15, keyboard.GetComponent<VerticalLayoutGroup> ().spacing);
		Assert.Equal (20, keyboard.transform.GetChild (0).GetComponent<HorizontalLayoutGroup> ().spacing);

		keyboard.Create ("abcdefghij".ToCharArray (), 7);
		// 10 keys at 7 per row need 2 rows; the height is 2 rows of 100 plus one gap of 30.
		Assert.Equal (2, keyboard.transform.childCount);
		Assert.Equal (30, keyboard.GetComponent<VerticalLayoutGroup> ().spacing);
		Assert.Equal (10, keyboard.transform.GetChild (0).GetComponent<HorizontalLayoutGroup> ().spacing);
		Assert.Equal (2 * 100 + 30, keyboard.GetComponent<LayoutElement> ().minHeight);

		// The short last row is centred under the others, so h appears with d.
		keyboard.Show ();
		// Right after Show only a is visible; three frame times later the reveal covers a to d in
		// the first row.
		Assert.Equal ("a", Visible (keyboard));
		Engine.RunFrames (3 * Engine.FrameTime);
		Assert.Equal ("abcdh", Visible (keyboard));
	}

	private static string Visible (Keyboard keyboard)
	{
		// Counts a key as visible when its Image alpha is above zero, and joins the labels in
		// hierarchy order.
		return string.Concat (keyboard.transform.GetComponentsInChildren<KeyboardButton> ()
			.Where (key => key.GetComponent<Image> ().color.a > 0)
			.Select (key => key.transform.GetComponentInChildren<Text> ().text));
	}

	[Fact]
	public void PhraseReusesTheLettersItGaveBack ()
	{
		PlayTests.Menu ();
		Phrase phrase = Object.FindObjectOfType<Phrase> ();
		phrase.SetPhrase ("abc".ToCharArray ());
		Text[] first = phrase.transform.GetComponentsInChildren<Text> ();
		phrase.SetPhrase ("de".ToCharArray ());
		Text[] second = phrase.transform.GetComponentsInChildren<Text> ();
		Assert.Equal ("de", string.Concat (second.Select (letter => letter.text)));
		// Every Text in the second, shorter phrase is one of the objects made for the first
		// phrase.
		Assert.All (second, letter => Assert.Contains (letter, first));
	}

	[Fact]
	public void AllCategoryHoldsThePhrasesOfEveryCategory ()
	{
		PlayTests.Menu ();
		DatabaseManager database = Game.DatabaseManager;
		// "all" has id 0 and is not in the list; its phrases equal those of categories 1, 2 and 3,
		// joined in that order.
		Assert.Equal (new[] { 1, 2, 3 }, database.GetCategories ().Select (category => category.id));
		Assert.Equal (database.GetCategories ().SelectMany (database.GetPhrases), database.GetPhrases (new Category (0, "all")));
	}
}
