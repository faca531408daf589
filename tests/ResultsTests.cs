/*
 * Checks the two results screens against a level result that the game left in PlayerPrefs. Record
 * writes level, levelState and UnlockedLevel, and makes the HUDCamera-tagged camera, before the
 * screen's component and its buttons exist. One frame later the test reads which objects are on
 * and what the screen wrote back to PlayerPrefs. After a tap, it checks which scene loaded. A
 * failed level is stored as the string falied.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The results screens, FinalSceneScript and GameOverDialouge, started on a recorded level and state.
/// </summary>
public class ResultsTests : SceneTest
{
	/// <summary>
	/// Set by Record, so Tap works only after a Make call, and it aims with the camera of the
	/// latest screen.
	/// </summary>
	Camera camera;

	// The level and state the game recorded, and the screen's camera.
	void Record (int level, string state, int unlocked)
	{
		PlayerPrefs.SetInt ("level", level);
		PlayerPrefs.SetInt ("UnlockedLevel", unlocked);
		PlayerPrefs.SetString ("levelState", state);
		camera = MakeCamera ("HUDCamera");
	}

	FinalSceneScript MakeFinalScene (int level, string state, int unlocked = 1)
	{
		Record (level, state, unlocked);
		FinalSceneScript final = Make ("Final Scene").AddComponent<FinalSceneScript> ();
		final.next = Button ("Next", 2);
		final.restart = Button ("Restart", 0);
		final.mainMenu = Button ("Main Menu", -2);
		final.CompleteText = Make ("Complete Text");
		final.overText = Make ("Over Text");
		final.RateUs = Make ("Rate Us");
		final.GameOver = Make ("Game Over");
		final.removeAds = Make ("Remove Ads");
		// These three start hidden, so a test can see the screen turn them on; GameOver and
		// removeAds start active.
		foreach (GameObject hidden in new[] { final.CompleteText, final.overText, final.RateUs }) hidden.SetActive (false);
		Host.Frame ();
		return final;
	}

	GameOverDialouge MakeGameOverDialouge (int level, string state, int unlocked = 1)
	{
		Record (level, state, unlocked);
		GameOverDialouge dialog = Make ("Game Over Dialouge").AddComponent<GameOverDialouge> ();
		dialog.next = Button ("Next", 2);
		dialog.restart = Button ("Restart", 0);
		dialog.mainMenu = Button ("Main Menu", -2);
		dialog.levelCompleteText = Make ("Complete Text");
		dialog.levelFailText = Make ("Fail Text");
		dialog.normalControls = Make ("Controls");
		dialog.craneControls = Make ("Crane Controls");
		dialog.gameOver = Make ("Game Over");
		dialog.rateUsDilouge = Make ("Rate Us");
		Host.Frame ();
		return dialog;
	}

	void Tap (GameObject button)
	{
		Click (At (camera, button), At (camera, button));
	}

	[Fact]
	public void FinalSceneUnlocksTheNextLevelOnlyFromTheHighest ()
	{
		// Completing level 3 with 3 unlocked raises UnlockedLevel to 4. Completing level 2 with 3
		// unlocked leaves it at 3.
		FinalSceneScript final = MakeFinalScene (3, "completed", 3);
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (final.CompleteText.activeSelf && final.next.activeSelf);
		Host.Clear ();
		MakeFinalScene (2, "completed", 3);
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void FinalSceneAsksForARatingOnEveryThirdCompletionUntilRated ()
	{
		// A gameCount of 1 shows no rating. A gameCount of 2 shows Rate Us in place of Game Over
		// and leaves the count at 1. A count of 2 with rateUsDialog set to rated shows no rating.
		PlayerPrefs.SetInt ("gameCount", 1);
		Assert.False (MakeFinalScene (1, "completed").RateUs.activeSelf);
		Host.Clear ();
		PlayerPrefs.SetInt ("gameCount", 2);
		FinalSceneScript final = MakeFinalScene (1, "completed");
		Assert.True (final.RateUs.activeSelf);
		Assert.False (final.GameOver.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("gameCount"));
		Host.Clear ();
		PlayerPrefs.SetInt ("gameCount", 2);
		PlayerPrefs.SetString ("rateUsDialog", "rated");
		Assert.False (MakeFinalScene (1, "completed").RateUs.activeSelf);
	}

	[Fact]
	public void FinalSceneOffersRestartInNextsPlaceOnAFailAndNoNextAfterLevelTen ()
	{
		FinalSceneScript final = MakeFinalScene (2, "falied");
		Assert.True (final.overText.activeSelf);
		Assert.False (final.next.activeSelf || final.CompleteText.activeSelf);
		// On a fail, Restart takes Next's spot, with equal x to four places and equal y.
		// UnlockedLevel stays at 1.
		Assert.Equal (final.next.transform.position.x, final.restart.transform.position.x, 4);
		Assert.Equal (final.next.transform.position.y, final.restart.transform.position.y);
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		Host.Clear ();
		// After level 10, no Next is offered, even on a completion.
		Assert.False (MakeFinalScene (10, "completed", 10).next.activeSelf);
	}

	[Fact]
	public void FinalSceneButtonsLoadTheirScenes ()
	{
		// Next from level 1 stores level 2, and Restart on a fail keeps level 1; both load
		// GamePlay. Main Menu loads Level Selection.
		Tap (MakeFinalScene (1, "completed").next);
		Assert.Equal (2, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Tap (MakeFinalScene (1, "falied").restart);
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Tap (MakeFinalScene (1, "completed").mainMenu);
		Assert.Equal ("Level Selection", Application.loadedLevelName);
	}

	[Fact]
	public void FinalSceneHidesRemoveAdsOnceTheyAreRemoved ()
	{
		FinalSceneScript final = MakeFinalScene (1, "completed");
		Assert.True (final.removeAds.activeSelf);
		// The pref also counts after start-up: one more frame after setting it hides removeAds.
		PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, 1);
		Host.Frame ();
		Assert.False (final.removeAds.activeSelf);
	}

	[Fact]
	public void GameOverDialougeShowsNextOnACompletedLevel ()
	{
		// An endAd of cb turns to mo on a completion, and the MoPub line is logged. The fail test
		// below turns mo back to cb.
		PlayerPrefs.SetString ("endAd", "cb");
		GameOverDialouge dialog = MakeGameOverDialouge (3, "completed", 3);
		// Next must be both active and drawn, with its SpriteRenderer enabled.
		Assert.True (dialog.next.activeSelf && dialog.next.GetComponent<SpriteRenderer> ().enabled);
		Assert.True (dialog.levelCompleteText.activeSelf);
		Assert.False (dialog.gameOver.activeSelf || dialog.levelFailText.activeSelf || dialog.normalControls.activeSelf);
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Equal ("mo", PlayerPrefs.GetString ("endAd"));
		Assert.True (Logged ("MoPubAds: would show ad"));
		Tap (dialog.next);
		Assert.Equal (4, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Host.Clear ();
		Assert.False (MakeGameOverDialouge (10, "completed", 10).next.activeSelf);
	}

	[Fact]
	public void GameOverDialougeShowsTheGameOverPanelOnAFail ()
	{
		PlayerPrefs.SetString ("endAd", "mo");
		GameOverDialouge dialog = MakeGameOverDialouge (2, "falied");
		Assert.True (dialog.gameOver.activeSelf && dialog.levelFailText.activeSelf);
		Assert.False (dialog.next.activeSelf || dialog.levelCompleteText.activeSelf);
		// On a fail, Restart again takes Next's spot.
		Assert.Equal (dialog.next.transform.position.x, dialog.restart.transform.position.x, 4);
		Assert.Equal (dialog.next.transform.position.y, dialog.restart.transform.position.y);
		Assert.Equal ("cb", PlayerPrefs.GetString ("endAd"));
		Tap (dialog.restart);
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Tap (MakeGameOverDialouge (2, "falied").mainMenu);
		// Main Menu here loads Main, not the Level Selection that the final scene loads.
		Assert.Equal ("Main", Application.loadedLevelName);
	}
}
