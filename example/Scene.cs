// The start: builds in code what the game's Unity scene holds, then plays Unity's part, reading
// commands from standard input and printing the screen shown after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Every object is created under root, which stays inactive until Start, so no behaviour awakes
/// while its fields are still being set.
/// </summary>
public class Scene
{
	/// <summary>
	/// Activating this object awakes every behaviour below it, except those under the inactive
	/// Prefabs holder.
	/// </summary>
	public readonly GameObject root;
	/// <summary>
	/// Sound's RequireComponent adds this source to the Game object; Render reports and clears its
	/// played clips.
	/// </summary>
	public readonly AudioSource audio;

	/// <summary>
	/// Every screen is a child of this object; Shown picks the visible one among them.
	/// </summary>
	private readonly GameObject canvas;
	/// <summary>
	/// The pause popup is added first, then the end-game popup, so when both are open Step searches
	/// the end-game popup.
	/// </summary>
	private readonly List<GameObject> popups = new List<GameObject> ();

	/// <summary>
	/// Builds the scene for a device's screen, inactive until Start.
	/// </summary>
	public Scene (int width = 1080, int height = 1920, float dpi = 420)
	{
		// This clears the objects, coroutines, tweens and message observers of an earlier Scene.
		// It must run before the first new GameObject, because each new GameObject registers
		// itself in those lists.
		Engine.Reset ();
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		UnityEngine.Screen.dpi = dpi;

		root = new GameObject ("Scene");
		// Without this, each AddComponent below would run Awake and OnEnable at once, before
		// fields such as the keyboard or the sprites are set.
		root.SetActive (false);

		// Prefabs lie under an inactive holder, so they are never awoken.
		GameObject prefabs = Add ("Prefabs", root);
		prefabs.SetActive (false);

		// This becomes the pool prefab for the phrase's letters.
		Text letter = Add<Text> ("Letter", prefabs);

		KeyboardButton key = Add<KeyboardButton> ("Key", prefabs);
		// The key sprite is named with an empty string and is also used as visual.keyboardButton,
		// so an unused key renders as its label alone.
		key.GetComponent<Image> ().sprite = Sprite ("");
		// Token and Step read a button's label from a Text below it, so every button needs this
		// child.
		Label ("", key.gameObject);
		// The listener's target is the prefab's own KeyboardButton, so when the key is
		// instantiated, each copy's onClick calls that copy instead.
		key.GetComponent<Button> ().onClick.AddListener (key.OnClick);

		GameObject row = Add<HorizontalLayoutGroup> ("Row", prefabs).gameObject;
		((RectTransform) row.transform).sizeDelta = new Vector2 (700, 100);

		CategoryButton categoryButton = Add<CategoryButton> ("CategoryButton", prefabs);
		// CategoryButton requires only a Button, so the Image is added here, and both fields are
		// set by hand for Init to fill.
		categoryButton.image = categoryButton.gameObject.AddComponent<Image> ();
		categoryButton.text = Label ("", categoryButton.gameObject);

		GameObject game = Add ("Game", root);
		// Game goes on first, so its Awake runs before those of the later components; it finds
		// them all because they are added before root activates.
		game.AddComponent<Game> ();
		game.AddComponent<ScreenController> ();
		game.AddComponent<DatabaseManager> ();
		VisualConfig visual = game.AddComponent<GameConfiguration> ().visualConfig;
		// Token appends the sprite name to the label, so category id 1 named Animals renders as
		// "[Animals #1]".
		visual.categoryButtons = Enumerable.Range (0, 4).Select (i => Sprite (" #" + i)).ToArray ();
		visual.keyboardButton = key.GetComponent<Image> ().sprite;
		// A used key renders as its label followed by ✓ or ✗.
		visual.keyboardCorrectButton = Sprite ("✓");
		visual.keyboardWrongButton = Sprite ("✗");
		Sound sound = game.AddComponent<Sound> ();
		sound.clickClip = new AudioClip { name = "click" };
		sound.wonClip = new AudioClip { name = "won" };
		sound.lostClip = new AudioClip { name = "lost" };
		// This is the source that Sound's RequireComponent added.
		audio = game.GetComponent<AudioSource> ();
		game.AddComponent<Factory> ().phraseTextPool.prefab = letter;

		canvas = Add ("Canvas", root);
		// The screens' slide distance is the ReferenceWidth that MenuScreen.Slide reads from this
		// scaler.
		canvas.AddComponent<ScreenSizeScaler> ().GetComponent<CanvasScaler> ().referenceResolution = new Vector2 (720, 1280);

		GameObject loading = NewScreen<LoadingScreen> ("Loading").gameObject;
		// The loading screen alone starts at x 0, so Shown finds it first; every other screen is
		// parked at 10000.
		loading.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		GameObject dots = Add<LoadingDots> ("Dots", loading).gameObject;
		for (int i = 0; i < 3; i++) {
			// When all three dots are visible, Show prints them on one line as "● ● ●"; Seen drops
			// any dot whose alpha is 0.
			Add<Image> ("Dot", dots).sprite = Sprite ("●");
		}

		MainMenuScreen menu = NewScreen<MainMenuScreen> ("Hangman");
		NewButton ("Play", menu.gameObject, menu.OnPlay);

		CategoriesScreen categories = NewScreen<CategoriesScreen> ("Categories");
		categories.categoriesContainer = Add<VerticalLayoutGroup> ("Container", categories.gameObject).GetComponent<RectTransform> ();
		categories.categoryButtonPrefab = categoryButton.gameObject;

		// A null title adds no label, so this screen renders its buttons first.
		OnePlayerGameScreen screen = NewScreen<OnePlayerGameScreen> (null);
		GameObject g = screen.gameObject;
		NewButton ("Pause", g, screen.OnOptions);
		NewButton ("Hint", g, screen.OnHint);
		screen.phrase = Add<Phrase> ("Phrase", g);

		screen.keyboard = Add<Keyboard> ("Keyboard", g);
		screen.keyboard.keyPrefab = key.gameObject;
		screen.keyboard.rowPrefab = row;
		screen.keyboard.bigHorizontalGap = 20;
		screen.keyboard.smallHorizontalGap = 10;
		screen.keyboard.bigVerticalGap = 30;
		screen.keyboard.smallVerticalGap = 15;

		screen.hangman = Add<Hangman> ("Hangman", g);
		// These nine sprites cover 0 through 8 errors; 9 or more errors show the extra sprite only
		// when useAdditionalSprite is set.
		screen.hangman.sprites = Enumerable.Range (0, 9).Select (i => Sprite ("hangman " + i)).ToArray ();
		screen.hangman.additionalSprite = Sprite ("hangman 9");

		screen.score = Add<Score> ("Score", g);
		screen.score.GetComponent<RectTransform> ().sizeDelta = new Vector2 (300, 60);
		screen.score.wonText = Label ("0", screen.score.gameObject);
		screen.score.slashText = Label ("/", screen.score.gameObject);
		screen.score.totalText = Label ("0", screen.score.gameObject);
		screen.score.wonSpacing = screen.score.totalSpacing = 10;
		screen.score.maxWonWidth = screen.score.maxTotalWidth = 100;

		screen.wonImage = Add<Image> ("Won", g);
		screen.wonImage.sprite = Sprite ("won face");
		screen.lostImage = Add<Image> ("Lost", g);
		screen.lostImage.sprite = Sprite ("lost face");

		screen.pausePopUp = Add ("PausePopUp", g);
		screen.optionsTitle = Label ("", screen.pausePopUp);
		NewButton ("Resume", screen.pausePopUp, screen.OnResume);
		NewButton ("Menu", screen.pausePopUp, screen.OnBackToMenu);
		// SoundButton must bring a DisableableButton onto the button's object, or the sprites
		// below cannot be set; they render as "[Sound on]" or "[Sound off]".
		DisableableButton soundButton = NewButton ("Sound", screen.pausePopUp, screen.OnToggleSound).gameObject.AddComponent<SoundButton> ().GetComponent<DisableableButton> ();
		soundButton.enabledSprite = Sprite (" on");
		soundButton.disabledSprite = Sprite (" off");

		screen.endGamePopUp = Add ("EndGamePopUp", g);
		screen.endGameTitle = Label ("", screen.endGamePopUp);
		NewButton ("Next", screen.endGamePopUp, screen.OnNextRound);
		NewButton ("Menu", screen.endGamePopUp, screen.OnBackToMenu);
		popups.Add (screen.pausePopUp);
		popups.Add (screen.endGamePopUp);
	}

	public static void Main ()
	{
		Scene scene = new Scene ();
		scene.Start ();
		// The first render shows the screen 0.8 s after Start, the second two seconds later.
		Engine.RunFrames (0.8f);
		Console.WriteLine (scene.Render ());
		Engine.RunFrames (2);
		Console.WriteLine (scene.Render ());

		string line;
		// Commands are read until input ends, and each is echoed after "> " before its result.
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Console.WriteLine (scene.Step (line.Trim ()));
		}
	}

	public void Start ()
	{
		// Activating root syncs the whole tree: Awake and OnEnable run here, and each Start runs
		// on the first frame of RunFrames.
		root.SetActive (true);
	}

	/// <summary>
	/// Runs one command, then two seconds of frames, and returns the screen shown.
	/// </summary>
	public string Step (string command)
	{
		// The command is split at its first space only, so "click Next Round" gives the argument
		// "Next Round".
		string[] words = command.Split (new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words [1] : "";
		string said = "";

		if (words [0] == "click") {
			GameObject shown = Shown ();
			// Only a popup that is active in the hierarchy and is a child of the shown screen
			// counts.
			GameObject popup = popups.LastOrDefault (p => p.activeInHierarchy && p.transform.parent.gameObject == shown);
			// GetComponentsInChildren skips inactive objects, so hidden popups' buttons are never
			// matched; the first button whose first Text equals the argument wins.
			Button button = shown == null ? null : (popup ?? shown).transform.GetComponentsInChildren<Button> ().FirstOrDefault (b => b.GetComponentInChildren<Text> ().text == argument);
			if (button != null) {
				// Press does nothing on a button that is not interactable, and no message is given
				// then.
				button.Press ();
			} else {
				said = "No button shows " + argument + "\n";
			}
		} else if (words [0] == "back") {
			// The key counts as down for one frame only, which is long enough for
			// ScreenController.Update to send it to the current screen.
			Engine.PressKey (KeyCode.Escape);
		} else if (words [0] == "menu") {
			// The error message stays unless some method matches; every matching method on every
			// active behaviour then runs.
			said = "No menu item " + argument + "\n";
			foreach (MonoBehaviour behaviour in root.transform.GetComponentsInChildren<MonoBehaviour> ()) {
				// DeclaredOnly limits each lookup to one class, so the loop climbs the base
				// classes up to MonoBehaviour, private methods included.
				for (Type type = behaviour.GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
					foreach (MethodInfo method in type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						ContextMenu item = method.GetCustomAttribute<ContextMenu> ();
						if (item != null && item.menuItem == argument) {
							method.Invoke (behaviour, null);
							said = "";
						}
					}
				}
			}
		} else {
			said = "Commands: click LABEL, back, menu ITEM\n";
		}

		// Two seconds is sixty frames, enough for a 0.3 s slide to end at its resting place.
		Engine.RunFrames (2);
		return said + Render ();
	}

	/// <summary>
	/// The screen on the canvas as a player sees it, one line per group of parts, then the sounds
	/// played since the last call.
	/// </summary>
	public string Render ()
	{
		StringBuilder output = new StringBuilder ();
		GameObject shown = Shown ();
		if (shown != null) {
			Show (shown, output);
		}
		if (audio.played.Count > 0) {
			output.AppendLine ("♪ " + string.Join (", ", audio.played.Select (c => c.name)));
			// Clearing the list means each sound is reported once.
			audio.played.Clear ();
		}
		return output.ToString ();
	}

	private GameObject Shown ()
	{
		// A tween that ends at 0 sets x to exactly 0, so only a screen at rest is found; during a
		// slide the result can be null, and then only sounds render.
		return Seen (canvas).FirstOrDefault (s => s.GetComponent<RectTransform> ().anchoredPosition.x == 0);
	}

	private static void Show (GameObject parent, StringBuilder output)
	{
		List<GameObject> children = Seen (parent).ToList ();
		// When every visible child has a token, they share one line, as the dots do. The Count
		// check stops an empty group from printing a blank line, since All is true for no
		// children.
		if (children.Count > 0 && children.All (c => Token (c) != null)) {
			output.AppendLine (string.Join (" ", children.Select (Token)));
			return;
		}
		foreach (GameObject child in children) {
			if (Token (child) != null) {
				output.AppendLine (Token (child));
			} else {
				Show (child, output);
			}
		}
	}

	/// <summary>
	/// Active children that are not fully transparent.
	/// </summary>
	private static IEnumerable<GameObject> Seen (GameObject parent)
	{
		// Only the child's own activeSelf and alpha are checked; the caller has already judged the
		// parent visible. Children without a Graphic always count.
		return Enumerable.Range (0, parent.transform.childCount).Select (i => parent.transform.GetChild (i).gameObject)
			.Where (c => c.activeSelf && (c.GetComponent<Graphic> () == null || c.GetComponent<Graphic> ().color.a > 0));
	}

	/// <summary>
	/// A button as [label and sprite], a text, or an image's sprite; null for a group of parts.
	/// </summary>
	private static string Token (GameObject part)
	{
		Image image = part.GetComponent<Image> ();
		string sprite = image != null && image.sprite != null ? image.sprite.name : null;
		if (part.GetComponent<Button> () != null) {
			// A button renders as its label plus any sprite name; a null sprite adds nothing,
			// giving "[Play]".
			return "[" + part.transform.GetComponentInChildren<Text> ().text + sprite + "]";
		}
		// An Image with no sprite gives null, so it is treated as a group.
		return part.GetComponent<Text> () != null ? part.GetComponent<Text> ().text : sprite;
	}

	private T NewScreen<T> (string title) where T : MenuScreen
	{
		T screen = Add<T> (typeof (T).Name, canvas);
		// Parked off the canvas until shown.
		screen.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10000, 0);
		if (title != null) {
			// The title label is added first, so it renders as the screen's first line.
			Label (title, screen.gameObject);
		}
		return screen;
	}

	private static Button NewButton (string label, GameObject parent, UnityAction onClick)
	{
		Button button = Add<Button> (label, parent);
		Label (label, button.gameObject);
		button.onClick.AddListener (onClick);
		return button;
	}

	private static Text Label (string text, GameObject parent)
	{
		Text label = Add<Text> ("Text", parent);
		label.text = text;
		return label;
	}

	private static Sprite Sprite (string name)
	{
		return new Sprite { name = name };
	}

	private static T Add<T> (string name, GameObject parent) where T : Component
	{
		// The object is parented before the component is added, so it already shares root's
		// inactive state and the component is not awoken.
		return Add (name, parent).AddComponent<T> ();
	}

	private static GameObject Add (string name, GameObject parent)
	{
		GameObject child = new GameObject (name);
		// SetParent syncs the new object's live state with its parent's.
		child.transform.SetParent (parent.transform);
		return child;
	}
}
