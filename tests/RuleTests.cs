using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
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
		Round round = StartedRound ("Ñandú!", 8);
		Assert.Equal ("_____!", new string (round.FoundPhrase));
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
		round.OnChangedEvent += () => changed = true;
		round.Start ();
		Assert.Equal (Round.State.WON, round.RoundState);
		Assert.True (changed);
	}
}
