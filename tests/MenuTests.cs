/*
 * Checks the main menu from a fresh boot. It covers the saved sound and music settings, Play
 * either starting the hunt or opening mission selection, which panel each menu button shows, the
 * back stack and exit prompt, free currency, the video offer, and the rate, more-games and
 * leaderboard buttons. Results are read back from PlayerPrefs, from shown objects, from command
 * replies and from the error stream that Play captures in log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SoundAndMusicSettingsAreSavedAndApplied () {
		// With all prefs deleted, booting must store both settings as the string True before any
		// menu opens.
		Assert.Equal ("True", PlayerPrefs.GetString ("Sounds"));
		Assert.Equal ("True", PlayerPrefs.GetString ("Musics"));
		Press ("Buttons actionOfButton settings");
		Assert.True (Get<Toggle> ("Sounds").isOn && Get<Toggle> ("Musics").isOn);
		// Music plays at start, stops when setMusic false saves False, and plays again when set
		// back to true.
		AudioSource music = Get<AudioSource> ("Music");
		Assert.True (music.isPlaying);
		Press ("Buttons setMusic false");
		Assert.False (music.isPlaying);
		Assert.Equal ("False", PlayerPrefs.GetString ("Musics"));
		Press ("Buttons setMusic true");
		Assert.True (music.isPlaying);

		AudioSource clicks = Get<AudioSource> ("Buttons");
		// Counts the click sounds played on the Buttons audio source: one press adds one, and
		// after setSound false a press adds none.
		int before = clicks.played.Count;
		Press ("Buttons actionOfButton StorePage");
		Assert.Equal (before + 1, clicks.played.Count);
		Press ("Buttons setSound false");
		Press ("Buttons actionOfButton GunStore");
		Assert.Equal (before + 1, clicks.played.Count);
	}

	[Fact]
	public void PlayStartsTheHuntUntilALevelIsCompleted () {
		Press ("Buttons PlayButtonPressed");
		Assert.True (Shown ("Player"));
		Assert.Equal ("NotSet", PlayerPrefs.GetString ("Level_Completed"));

		// With Season1 stored as completed, the next boot makes Play open MissionSelection instead
		// of the hunt.
		PlayerPrefs.SetString ("Level_Completed", "Season1");
		Program.Boot ();
		Press ("Buttons PlayButtonPressed");
		Assert.True (Shown ("MissionSelection"));
		Assert.False (Shown ("Player"));
	}

	[Fact]
	public void EachMenuButtonShowsItsPanelAloneAndReportsItsScreen () {
		// Each row holds the button name, the panel it must show and its analytics screen name; an
		// empty screen name means no analytics line is checked for that button.
		string[][] buttons = {
			new [] { "StorePage", "StorePage", "" }, new [] { "SkinPage", "SkinPage", "Skin_Store_Screen" },
			new [] { "MissionSelection", "MissionSelection", "" }, new [] { "play_to_levels", "SeasonSelection", "Mission_Selection_Screen" },
			new [] { "game_tasks", "DailyTasks", "" }, new [] { "achievements", "GameAch", "Game_Achevements_Screen" },
			new [] { "daily_tasks", "DailyTasks", "Daily_Task_Screen" }, new [] { "back_to_main", "MainMenu", "Home_Screen" },
			new [] { "GunStore", "GunStore", "GunStore_Screen" }, new [] { "settings", "Settings", "settings_Screen" }
		};
		GameController gc = GameController.Instance;
		foreach (string[] b in buttons) {
			Press ("Buttons actionOfButton " + b [0]);
			Assert.True (Shown (b [1]), b [0]);
			// After every press exactly one menu and one task panel are active, so each button
			// must also hide the previous panel.
			Assert.Single (gc.menus, m => m.activeSelf);
			Assert.Single (gc.taskPanels, t => t.activeSelf);
			// Analytics and ads calls are checked only as text written to the error stream.
			if (b [2] != "") Assert.Contains ("Analytics: " + b [2], log.ToString ());
		}
		Assert.Contains ("Ads kit: settings panel", log.ToString ());
	}

	[Fact]
	public void BackReturnsAlongTheWayThenOffersToExit () {
		// Back retraces the visited panels: GunStore returns to StorePage, then to MainMenu, and
		// only a third back from the main menu opens ExitPanel.
		Press ("Buttons actionOfButton StorePage");
		Press ("Buttons actionOfButton GunStore");
		Press ("Buttons actionOfButton back");
		Assert.True (Shown ("StorePage"));
		Press ("Buttons actionOfButton back");
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("ExitPanel"));
		Press ("Buttons actionOfButton back");
		Assert.True (Shown ("ExitPanel"));
		Press ("Buttons additionalButtons no");
		Assert.False (Shown ("ExitPanel"));
		// Quitting is confirmed by the command's reply text, since it leaves no shown object to
		// check.
		Assert.Equal ("the game quits", Press ("Buttons additionalButtons yes"));
	}

	[Fact]
	public void FreeCurrencyAddsToTheSavedTotals () {
		// Two cash presses reach 100, so each gives 50; one gold gives 100, one xp gives 10, and
		// the Cash label shows the new total.
		Press ("Buttons actionOfButton cash");
		Press ("Buttons actionOfButton cash");
		Press ("Buttons actionOfButton gold");
		Press ("Buttons actionOfButton xp");
		Assert.Equal (100, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal (100, PlayerPrefs.GetInt ("total_gold"));
		Assert.Equal (10, PlayerPrefs.GetInt ("total_xp"));
		Assert.Equal ("100", Get<Text> ("Cash").text);
	}

	[Fact]
	public void WatchVideoOfferPaysItsCash () {
		Press ("Buttons actionOfButton PopUpBeforeVideo");
		Zalrotro.DialogBox dialog = Get<Zalrotro.DialogBox> ("WatchVideo");
		Assert.Equal ("Watch Video!", dialog.title.text);
		Assert.Equal ("Watch Now", dialog.buttonText.text);
		// The video dialog must be parented under the GameController's transform, and accepting it
		// pays 100 cash and closes it.
		Assert.Same (GameController.Instance.transform, dialog.transform.parent);
		Press ("WatchVideo ButtonPressed");
		Assert.Equal (100, PlayerPrefs.GetInt ("total_cash"));
		Assert.False (Shown ("WatchVideo"));
	}

	[Fact]
	public void RateUsMoreGamesAndLeaderboard () {
		// rateus replies with a store address built from Application.identifier.
		Assert.Equal ("opens https://play.google.com/store/apps/details?id=" + Application.identifier, Press ("Buttons actionOfButton rateus"));
		Press ("Buttons actionOfButton moregames");
		Assert.True (Shown ("MoreGames"));
		// Leaderboard hides both GameController and Player.
		Press ("Buttons actionOfButton leaderboard");
		Assert.False (Shown ("GameController"));
		Assert.False (Shown ("Player"));
	}
}
