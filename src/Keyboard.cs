/*
 * Lays out key buttons from a character array in rows of numColumns and raises OnKeySelectedEvent
 * when a key is clicked. Create also groups keys into reveal waves by row plus column. Show plays
 * these waves one every 0.03 seconds, so keys appear in a diagonal sweep. Hide deactivates keys,
 * Reset returns them to ACTIVE, and SetUsedKeys marks guessed keys. Create must run before the
 * other methods, since it builds the key dictionary.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent (typeof (VerticalLayoutGroup))]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(LayoutElement))]
public class Keyboard : MonoBehaviour
{
	public delegate void OnKeySelected (char key);

	public event OnKeySelected OnKeySelectedEvent;

	public GameObject keyPrefab;
	public GameObject rowPrefab;
	public float bigHorizontalGap;
	public float smallHorizontalGap;
	public float bigVerticalGap;
	public float smallVerticalGap;

	public RectTransform RectTransform { get; private set; }

	private Dictionary<char, KeyboardButton> buttons;
	private List<List<KeyboardButton>> buttonsToShow;

	private LayoutElement layoutElement;
	private VerticalLayoutGroup verticalLayoutGroup;

	void Awake ()
	{
		RectTransform = GetComponent<RectTransform> ();
		layoutElement = GetComponent <LayoutElement>();
		verticalLayoutGroup = GetComponent<VerticalLayoutGroup> ();
	}

	public void Create (char[] chars, int numColumns)
	{
		// Clear existing keyboard
		Clear ();

		// Example: 26 chars in 7 columns gives ceil(26/7) = 4 rows, the last holding 5 keys.
		int numRows = Mathf.CeilToInt((float) chars.Length / numColumns);

		if (buttons == null) {
			buttons = new Dictionary<char, KeyboardButton> ();
		}

		if (buttonsToShow == null) {
			buttonsToShow = new List<List<KeyboardButton>> ();
		}

		// Set vertical spacing

		verticalLayoutGroup.spacing = (numRows < 5) ? bigVerticalGap : smallVerticalGap;

		Debug.Log ("rows: " + numRows + ", v spacing: " + verticalLayoutGroup.spacing);

		// Set horizontal spacing

		float horizontalSpacing = (numColumns < 7) ? bigHorizontalGap : smallHorizontalGap;

		Debug.Log ("cols: " + numColumns + ", h spacing: " + horizontalSpacing);

		GameObject row = null;

		for (int r = 0; r < numRows; r++) {

			row = Instantiate(rowPrefab);
			row.transform.SetParent(transform, false);

			row.GetComponent<HorizontalLayoutGroup>().spacing = horizontalSpacing;

			for (int c = 0; c < numColumns; c++) {
				
				int charIndex = c + r * numColumns;

				if (charIndex >= chars.Length) {
					continue;
				}

				char character = chars [charIndex];

				GameObject keyGO = Instantiate (keyPrefab);

				KeyboardButton key = keyGO.GetComponent<KeyboardButton> ();
				key.Initialize (character, SelectKey);

				// Add throws on a duplicate character, so the char array must hold each key once.
				buttons.Add (character, key);

				keyGO.transform.SetParent (row.transform, false);

				// A key's wave is its row plus column, so keys on the same diagonal appear
				// together.
				int spreadIndex = r + c;

				// Fill the empty space on the last row with positions on next rows
				if (r == numRows - 1 && chars.Length % numColumns != 0) {
					// A partial last row is pushed later by half its empty slots, as if it were
					// centered. Example: 26 chars and 7 columns leave 5 keys, so the shift is
					// ceil((7-5)/2) = 1 wave.
					spreadIndex = spreadIndex + Mathf.CeilToInt ((float)(numColumns - chars.Length % numColumns) / 2);
				}

				// A new wave list is appended when the index passes the current count.
				if (spreadIndex > buttonsToShow.Count - 1) {
					buttonsToShow.Add (new List<KeyboardButton> ());
				}

				buttonsToShow [spreadIndex].Add (key);
			}
		}

		Debug.Log ("numRows: " + numRows + ", row height: " + row.GetComponent<RectTransform>().sizeDelta.y + ", spacing: " + verticalLayoutGroup.spacing);
		// Height is rows times row height plus the gaps between rows; e.g. 4 rows of 80 with
		// spacing 10 give 350.
		layoutElement.minHeight = numRows * row.GetComponent<RectTransform>().sizeDelta.y + (numRows - 1) * verticalLayoutGroup.spacing;
	}

	public void Show()
	{
		foreach (KeyValuePair<char, KeyboardButton> entry in buttons)
		{
			entry.Value.gameObject.SetActive (true);
			// Keys are activated but made transparent so the coroutine can reveal them wave by
			// wave.
			entry.Value.Hide ();
		}

		StartCoroutine (ShowButtons (0.03f));
	}

	private IEnumerator ShowButtons (float delay)
	{
		int index = 0;

		WaitForSeconds wait = new WaitForSeconds (delay);

		while (index < buttonsToShow.Count) {
			List<KeyboardButton> buttons = buttonsToShow [index];

			for (int i = 0; i < buttons.Count; i++) {
				buttons [i].Show ();
			}

			index++;

			yield return wait;
		}
	}

	public void Hide()
	{
		foreach (KeyValuePair<char, KeyboardButton> entry in buttons)
		{
			entry.Value.gameObject.SetActive (false);
		}
	}

	public void Reset()
	{
		foreach (KeyboardButton button in buttons.Values)
		{
			button.SetState (KeyboardButton.State.ACTIVE);
		}
	}

	private void Clear ()
	{
		if (buttons != null) {
			buttons.Clear ();
		}

		// Children are removed last to first because each removal shifts the later indices.
		// DestroyImmediate empties the transform at once, before new rows are added.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(transform.GetChild(i).gameObject);
		}

		if (buttonsToShow != null) {
			for (int i = 0; i < buttonsToShow.Count; i++) {
				buttonsToShow [i].Clear ();
			}

			buttonsToShow.Clear ();
		}
	}

	private void SelectKey (char key)
	{
		if (OnKeySelectedEvent != null)
		{
			OnKeySelectedEvent (key);
		}
	}

	public void SetUsedKeys (List<char> correctChars, List<char> wrongChars)
	{
		for (int i = 0; i < correctChars.Count; i++)
		{
			// The indexer throws for a character with no key, so only keyboard characters may be
			// passed.
			buttons [correctChars [i]].SetState (KeyboardButton.State.CORRECT);
		}

		for (int i = 0; i < wrongChars.Count; i++)
		{
			buttons [wrongChars [i]].SetState (KeyboardButton.State.WRONG);
		}
	}
}
