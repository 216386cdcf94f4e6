/*
 * Runs single-player rounds and keeps a score of rounds won out of rounds played. Before the
 * screen is first shown, SetCategory must be called. Each time it is shown, PrepareGame draws a
 * random phrase from that category's list, and the base class then builds the round. The win and
 * loss overrides add to the two counters, and the Score shows them.
 */
using System.Collections.Generic;

public class OnePlayerGameScreen : GameScreen
{
	public Score score;

	private Category category;

	private bool initialized = false;

	private int wonRounds = 0;
	private int playedRounds = 0;

	void Start ()
	{
		Game.ScreenController.OnePlayerGameScreen = this;
	}

	public void SetCategory (Category category)
	{
		this.category = category;
	}

	public override void BeginShow ()
	{
		// The keyboard must exist before the base hides it.
		if (!initialized) {
			InitializeUI ();

			initialized = true;
		}

		PrepareGame ();

		base.BeginShow ();
	}

	protected override void PrepareGame ()
	{
		base.PrepareGame ();

		List<string> phrases = Game.DatabaseManager.GetPhrases (category);

		// Random.Range's upper bound is exclusive, so with five phrases the index is 0 through 4.
		currentPhrase = phrases [UnityEngine.Random.Range (0, phrases.Count)];
	}

	public override void OnNextRound ()
	{
		PrepareGame ();
		CreateRound ();

		Game.Sound.PlayClick ();
	}

	// Use in the hint button's onClick
	public void OnHint ()
	{
		round.UseHint ();

		Game.Sound.PlayClick ();
	}

	protected override void OnWon ()
	{
		base.OnWon ();

		// A win adds 1 and a loss adds 0 to the won count, and both add to the played count: win,
		// loss, win gives 2/3.
		UpdateScore (1);
	}

	protected override void OnLost ()
	{
		base.OnLost ();

		UpdateScore (0);
	}

	private void UpdateScore (int won)
	{
		wonRounds += won;
		playedRounds++;

		score.SetScore (wonRounds, playedRounds);
	}
}
