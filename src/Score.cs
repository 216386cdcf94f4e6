/*
 * Lays out a "won / total" score as three texts centered horizontally in this RectTransform. Each
 * number's width is capped so that long values cannot widen the layout without limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	public Text wonText;
	public float wonSpacing;
	public Text slashText;
	public float totalSpacing;
	public Text totalText;
	public float maxWonWidth;
	public float maxTotalWidth;

	public RectTransform RectTransform { get; private set; }

	void Awake ()
	{
		RectTransform = GetComponent<RectTransform> ();
		// Sets the slash width to its preferred size once; the layout below places the slash by
		// its preferredWidth.
		slashText.rectTransform.sizeDelta = slashText.rectTransform.sizeDelta.SetX (slashText.preferredWidth);
	}

	public void SetScore (int won, int total)
	{
		wonText.text = won.ToString ();
		totalText.text = total.ToString ();

		float wonWidth = Mathf.Min (wonText.preferredWidth, maxWonWidth); 
		float totalWidth = Mathf.Min (totalText.preferredWidth, maxTotalWidth);

		// Text components will stretch to their text contents and expand the parent, avoid that.
		wonText.rectTransform.sizeDelta = wonText.rectTransform.sizeDelta.SetX (wonWidth);
		totalText.rectTransform.sizeDelta = totalText.rectTransform.sizeDelta.SetX (totalWidth);

		float totalTextWidth = wonWidth + wonSpacing + slashText.preferredWidth + totalSpacing + totalWidth;
		// Example: a width of 300 and parts of 40+10+20+10+60 = 140 give a left margin of 80, so
		// won sits at 80, the slash at 130 and the total at 160.
		float leftMargin = (RectTransform.sizeDelta.x - totalTextWidth) * 0.5f;

		float xPos = leftMargin;
		wonText.rectTransform.anchoredPosition = wonText.rectTransform.anchoredPosition.SetX(xPos);
		xPos += wonWidth + wonSpacing;

		slashText.rectTransform.anchoredPosition = slashText.rectTransform.anchoredPosition.SetX(xPos);
		xPos += slashText.preferredWidth + totalSpacing;

		totalText.rectTransform.anchoredPosition = totalText.rectTransform.anchoredPosition.SetX(xPos);
	}

	[ContextMenu("Update UI")]
	private void UpdateUI()
	{
		// Editor action: runs Awake, then lays out five-digit values to preview the layout.
		Awake ();
		SetScore (10000, 10000);
	}
}
