/*
 * Shows one category's name and visual, and on a click passes that category to the callback given
 * to Init.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CategoryButton : MonoBehaviour
{
	public delegate void OnChoose (Category category);

	public Text text;
	public Image image;

	public void Init (Category category, Sprite visual, OnChoose onChoose)
	{
		text.text = category.name;
		image.sprite = visual;

		GetComponent<Button> ().onClick.AddListener (() => onChoose (category));
	}
}
