/*
 * Holds the hangman state for one phrase, without any UI. The phrase is lowercased and masked:
 * each character on the keyboard, or listed as a variant of a keyboard character, becomes an
 * underscore. Its keyboard character joins the set still to be guessed, while other characters
 * show as they are. UseChar records a guess as correct or wrong and reveals matches, including
 * variants. It sets WON when nothing is left to guess, or LOST when errors reach maxErrors, and
 * raises OnChangedEvent after each accepted guess.
 */
using System;
using System.Collections.Generic;

public class Round
{
	public enum State
	{
		ACTIVE,
		WON,
		LOST
	}

	private const char NOT_FOUND_CHAR = '_';

	public char[] Phrase {
		get {
			// Returns a new array on each call, built from the lowercased phrase.
			return phrase.ToCharArray();
		}
	}

	public char[] FoundPhrase { get; private set; }
	public List<char> CorrectChars { get; private set; }
	public List<char> WrongChars { get; private set; }
	public bool HintUsed { get; private set; }
	public int NumErrors { get; private set; }
	public State RoundState { get; private set; }

	public delegate void OnChanged ();

	public event OnChanged OnChangedEvent;


	private int maxErrors;

	private string phrase;
	private List<char> availableChars;
	private List<char> usedChars;
	private List<char> unusedChars;

	private Dictionary<char, string> specialChars;

	public Round (string phrase, int maxErrors, char[] availableChars, GameConfig.SpecialCharacters[] specialChars)
	{
		this.phrase = phrase.ToLower();

		this.maxErrors = maxErrors;

		this.availableChars = new List<char>(availableChars);

		this.specialChars = new Dictionary<char, string> ();

		for (int i = 0; i < specialChars.Length; i++) {
			// Add throws if two entries share a main character.
			this.specialChars.Add (specialChars [i].mainChar, specialChars [i].specialChars);
		}

		Prepare ();
	}

	private void Prepare ()
	{
		usedChars = new List<char> ();
		unusedChars = new List<char> ();

		CorrectChars = new List<char> ();
		WrongChars = new List<char> ();

		NumErrors = 0;
		HintUsed = false;

		FoundPhrase = new char[phrase.Length];

		for (int i = 0; i < phrase.Length; i++) {
			char c = phrase[i];

			bool found = availableChars.Contains (c);

			char charToAdd = c;

			if (!found) {
				// Example: if 'a' lists "áà", then 'á' in the phrase is masked and adds 'a' to the
				// unguessed set, so guessing 'a' reveals it.
				int foundSpecial = FindMainChar (c);
				if (foundSpecial >= 0) {
					found = true;
					charToAdd = (char)foundSpecial;
				}
			}


			if (found) {
				FoundPhrase [i] = NOT_FOUND_CHAR;

				if (!unusedChars.Contains(charToAdd))
				{
					unusedChars.Add (charToAdd);
				}
			} else {
				FoundPhrase [i] = c;
			}
		}
	}

	private int FindMainChar (char c)
	{
		foreach (KeyValuePair<char, string> entry in specialChars) {
			string chars = entry.Value;
			
			for (int i = 0; i < chars.Length; i++) {
				char current = chars [i];
				if (current.Equals (c)) {
					return entry.Key;
				}
			}
		}

		return -1;
	}

	public void Start ()
	{
		// A phrase with nothing to guess is won at once, and only that case raises the change
		// event here.
		if (CheckWon ()) {
			RoundState = State.WON;
			if (OnChangedEvent != null) {
				OnChangedEvent ();
			}
		} else {
			RoundState = State.ACTIVE;
		}
	}

	public void UseHint ()
	{
		if (HintUsed || RoundState != State.ACTIVE) {
			return;
		}

		HintUsed = true;

		// ACTIVE means at least one character is unguessed, so this range is never empty. The hint
		// then counts like a normal correct guess.
		char hintChar = unusedChars [UnityEngine.Random.Range(0, unusedChars.Count)];

		UseChar (hintChar);
	}

	public void UseChar (char c)
	{
		if (RoundState != State.ACTIVE) {
			return;
		}

		// Guesses not on the keyboard and repeated guesses are ignored, with no event.
		if (!availableChars.Contains (c) || usedChars.Contains (c)) {
			return;
		}

		usedChars.Add (c);

		if (unusedChars.Contains (c)) { // correct

			CorrectChars.Add (c);

			for (int i = 0; i < phrase.Length; i++) {
				if (IsMainOrSpecialChar(c, phrase[i])) {
					// Writes the phrase's own character, so a variant such as 'á' is revealed as
					// 'á'.
					FoundPhrase [i] = phrase [i];
				}
			}

			unusedChars.Remove (c);

			if (CheckWon ()) {
				RoundState = State.WON;
			}

		} else { // wrong

			WrongChars.Add (c);
			NumErrors++;

			if (CheckLost ()) {
				RoundState = State.LOST;
			}
		}
			
		if (OnChangedEvent != null) {
			OnChangedEvent ();
		}
	}

	private bool IsMainOrSpecialChar (char c, char toTest)
	{
		if (c.Equals (toTest)) {
			return true;
		}

		if (specialChars.ContainsKey (c)) {
			string chars = specialChars [c];

			for (int i = 0; i < chars.Length; i++) {
				if (chars [i].Equals (toTest)) {
					return true;
				}
			}
		}

		return false;
	}

	private bool CheckWon ()
	{
		return unusedChars.Count == 0;
	}

	private bool CheckLost ()
	{
		// With maxErrors 6, the sixth wrong guess loses the round.
		return NumErrors >= maxErrors;
	}
}
