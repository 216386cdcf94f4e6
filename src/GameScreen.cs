/*
 * Runs one hangman round on screen. When showing ends, it builds a Round from currentPhrase and
 * the configuration, and each change event from the Round pushes the revealed phrase, used keys
 * and error count into the Phrase, Keyboard and Hangman views. A win or loss opens the end popup
 * and fades in the matching image after a delay. currentPhrase is not assigned in this class, so a
 * subclass sets it before CreateRound runs. Back opens the pause popup, or goes to the menu if a
 * popup is already open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameScreen : MenuScreen
{
	public float wonLostImageShowTime = 0.6f;
	public float wonLostImageShowDelay = 0.7f;

	public Hangman hangman;
	public Phrase phrase;
	public Keyboard keyboard;
	public GameObject pausePopUp;
	public GameObject endGamePopUp;
	public Text optionsTitle;
	public Text endGameTitle;
	public Image wonImage;
	public Image lostImage;

	/// <summary>
	/// When maxErrors equals this value, the hangman uses its additional sprite.
	/// </summary>
	protected const int ADDITIONAL_MAX_ERRORS = 9;

	protected Round round;

	protected Tweener wonLostImageTween;

	protected string currentPhrase;

	/// <summary>
	/// Editor context-menu action that builds the keyboard from a GameConfiguration found in the
	/// scene rather than through Game.
	/// </summary>
	[ContextMenu("Initialize UI")]
	private void PreInitializeUI ()
	{
		GameConfiguration configuration = FindObjectOfType<GameConfiguration> ();

		keyboard.Create (configuration.gameConfig.keyboardChars.ToCharArray (), configuration.gameConfig.keyboardColumns);
	}

	protected virtual void InitializeUI ()
	{
		keyboard.Create(Game.Configuration.gameConfig.keyboardChars.ToCharArray(), Game.Configuration.gameConfig.keyboardColumns);
		keyboard.OnKeySelectedEvent += OnKeySelected; 

		hangman.useAdditionalSprite = Game.Configuration.gameConfig.maxErrors == ADDITIONAL_MAX_ERRORS;

		optionsTitle.text = Game.Configuration.textConfig.optionsPopUpTitle;
	}

	public override void BeginShow ()
	{
		base.BeginShow ();

		keyboard.Hide ();
	}

	public override void OnShowed ()
	{
		base.OnShowed ();

		CreateRound ();

		keyboard.Show ();
	}

	protected virtual void PrepareGame ()
	{
		// Kill(false) stops the fade where it is; the alpha resets below then hide both images.
		if (wonLostImageTween != null) {
			wonLostImageTween.Kill (false);
			wonLostImageTween = null;
		}

		phrase.Clear ();
		pausePopUp.SetActive (false);
		endGamePopUp.SetActive (false);

		keyboard.Reset ();
		hangman.Reset ();

		wonImage.color = wonImage.color.SetA (0);
		lostImage.color = lostImage.color.SetA (0);
	}

	protected virtual void CreateRound ()
	{
		// Unsubscribing keeps a replaced round from still updating the views.
		if (round != null) {
			round.OnChangedEvent -= OnRoundChanged;
		}

		round = new Round(currentPhrase, Game.Configuration.gameConfig.maxErrors, Game.Configuration.gameConfig.keyboardChars.ToCharArray(), Game.Configuration.gameConfig.specialChars);
		round.OnChangedEvent += OnRoundChanged;

		phrase.gameObject.SetActive (true);
		phrase.SetPhrase (round.FoundPhrase);

		// Start raises the change event at once when the phrase has nothing to guess, so the
		// subscription above must come first.
		round.Start ();
	}

	protected virtual void OnRoundChanged ()
	{
		phrase.SetPhrase (round.FoundPhrase);
		keyboard.SetUsedKeys (round.CorrectChars, round.WrongChars);
		hangman.SetNumErrors (round.NumErrors);

		if (round.RoundState == Round.State.LOST) {

			OnLost ();

		} else if (round.RoundState == Round.State.WON) {

			OnWon ();
		}
	}

	protected virtual void OnWon ()
	{
		endGameTitle.text = Game.Configuration.textConfig.wonPopUpTitle;
		endGamePopUp.SetActive (true);

		wonLostImageTween = wonImage.DOFade(1, wonLostImageShowTime)
			.SetDelay(wonLostImageShowDelay)
			.SetEase(Ease.Linear);

		Game.Sound.PlayWon ();
	}

	protected virtual void OnLost ()
	{
		endGameTitle.text = Game.Configuration.textConfig.lostPopUpTitle;
		endGamePopUp.SetActive (true);
		// On a loss the whole phrase is revealed, not only the guessed letters.
		phrase.SetPhrase (round.Phrase);

		wonLostImageTween = lostImage.DOFade(1, wonLostImageShowTime)
			.SetDelay(wonLostImageShowDelay)
			.SetEase(Ease.Linear);

		Game.Sound.PlayLost ();
	}

	protected virtual void OnKeySelected (char key)
	{
		round.UseChar (key);

		Game.Sound.PlayClick ();
	}

	public void OnOptions ()
	{
		pausePopUp.SetActive (true);

		Game.Sound.PlayClick ();
	}

	public void OnResume ()
	{
		pausePopUp.SetActive (false);
		endGamePopUp.SetActive (false);

		Game.Sound.PlayClick ();
	}

	public virtual void OnNextRound ()
	{
	}

	public virtual void OnBackToMenu ()
	{
		Game.ScreenController.NavigateTo (Game.ScreenController.MainMenuScreen, true);

		Game.Sound.PlayClick ();
	}

	public void OnToggleSound ()
	{
		Game.Settings.ToggleSound ();
		Game.Sound.PlayClick ();
	}

	public override void OnBack ()
	{
		base.OnBack ();

		// With a popup open, Back leaves to the menu; otherwise it opens the pause popup.
		if (pausePopUp.activeInHierarchy || endGamePopUp.activeInHierarchy) {

			OnBackToMenu ();

		} else {
		
			OnOptions ();
		}
	}
}
