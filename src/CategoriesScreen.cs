/*
 * Builds the category picker on its first show. It adds an "all" button with id 0, then one button
 * per database category. Each button passes its category to the one-player game screen and
 * navigates there, and Back returns to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class CategoriesScreen : MenuScreen
{
	public RectTransform categoriesContainer;
	public GameObject categoryButtonPrefab;

	/// <summary>
	/// Makes BeginShow create buttons only once, so later shows reuse the same buttons.
	/// </summary>
	private bool initialized = false;

	void Start ()
	{
		Game.ScreenController.CategoriesScreen = this;
	}

	public override void BeginShow ()
	{
		base.BeginShow ();

		if (!initialized) {
		
			List<Category> categories = Game.DatabaseManager.GetCategories ();

			CreateCategoryButton (new Category (0, "all"));

			for (int i = 0; i < categories.Count; i++) {
				CreateCategoryButton (categories [i]);
			}

			initialized = true;
		}
	}

	private void CreateCategoryButton (Category category)
	{
		GameObject categoryButtonGO = Instantiate (categoryButtonPrefab);

		CategoryButton categoryButton = categoryButtonGO.GetComponent<CategoryButton> ();
		// The category id is used as an index into the configured button visuals, including id 0
		// for "all".
		categoryButton.Init (category, Game.Configuration.visualConfig.categoryButtons[category.id], OnChooseCategory);

		// Passing false keeps the prefab's local layout values instead of keeping its world
		// position.
		categoryButtonGO.transform.SetParent (categoriesContainer, false);
	}

	public void OnChooseCategory(Category category)
	{
		OnePlayerGameScreen gameScreen = Game.ScreenController.OnePlayerGameScreen;

		gameScreen.SetCategory (category);

		Game.ScreenController.NavigateTo (gameScreen, false);

		Game.Sound.PlayClick ();
	}

	public override void OnBack ()
	{
		base.OnBack ();

		Game.ScreenController.NavigateTo (Game.ScreenController.MainMenuScreen, true);

		Game.Sound.PlayClick ();
	}
}
