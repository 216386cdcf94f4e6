/*
 * Keeps the loading screen up until two things happen in either order: the database reports it is
 * initialized, and minLoadingTime has passed. Whichever finishes last navigates to the main menu
 * and posts AppInitialized.
 */
using UnityEngine;
using System.Collections;
using Prime31.MessageKit;

public class LoadingScreen : MenuScreen
{
	public float minLoadingTime = 1f;

	private bool databaseInitialized = false;
	private bool minTimePassed = false;

	IEnumerator Start ()
	{
		Game.ScreenController.SetStartingScreen (this);

		// The observer is registered before Initialize, so a notification posted during that call
		// is not missed.
		MessageKit.addObserver (MessageKey.DatabaseInitialized, OnDatabaseInitialized);
		Game.DatabaseManager.Initialize ();

		yield return new WaitForSeconds (minLoadingTime);

		minTimePassed = true;

		CheckLoadingStatus ();
	}

	private void OnDatabaseInitialized ()
	{
		Debug.Log ("Database Initialized");

		databaseInitialized = true;

		CheckLoadingStatus ();
	}

	private void CheckLoadingStatus ()
	{
		if (databaseInitialized && minTimePassed) {
			
			Game.ScreenController.NavigateTo (Game.ScreenController.MainMenuScreen, false);

			MessageKit.post (MessageKey.AppInitialized);
		}
	}
}
