/*
 * Checks the daily tasks: a timer task counting down five minutes of hunting, a kill task counting
 * the day's kills, their Claim payouts, and the reset on a new day. Task state lives in
 * PlayerPrefs keys such as Timer, DailyChiefs, KillTask, TimerTask and DailyTaskAll. Tests write
 * those keys, then call Program.Boot so the next boot reads them.
 */
using UnityEngine;
using Xunit;

public class TaskTests : Play {
	static DailyTaskComponent OpenTask (string row) {
		Press ("Buttons actionOfButton game_tasks");
		return Get<DailyTaskComponent> (row);
	}

	static string Label (DailyTaskComponent task) {
		return task.btn.GetComponentInChildren<UnityEngine.UI.Text> ().text;
	}

	[Fact]
	public void TimerTaskCountsDownTheTimePlayedToDone () {
		Press ("Buttons PlayButtonPressed");
		// 295 of the 300 seconds are played, so after rebooting the status shows 0:03 to 0:05 left
		// and the bar holds the small remaining share; six more seconds finish the task.
		Press ("wait 295");
		Program.Boot ();
		DailyTaskComponent task = OpenTask ("TimerTask");
		Assert.Equal ("Hunt for 5 minutes", task.TaskTitle.text);
		Assert.Matches ("^0:0[3-5]$", task.taskStatus.text);
		Assert.InRange (task.bar.fillAmount, 0.005f, 0.02f);
		Press ("wait 6");
		Assert.Equal ("Done", PlayerPrefs.GetString ("TimerTask"));
		Assert.Equal ("0:00", task.taskStatus.text);
		Assert.Equal ("Claim", Label (task));
	}

	[Fact]
	public void KillTaskShowsTheDaysKillsToDone () {
		PlayerPrefs.SetInt ("DailyChiefs", 2);
		DailyTaskComponent task = OpenTask ("KillTask");
		// 2 of 5 kills gives 2/5 and a bar of 0.4; at 5 kills the task becomes Done and offers
		// Claim.
		Assert.Equal ("2/5", task.taskStatus.text);
		Assert.Equal (0.4f, task.bar.fillAmount);
		Assert.Equal ("In Progress", Label (task));

		PlayerPrefs.SetInt ("DailyChiefs", 5);
		Program.Boot ();
		task = OpenTask ("KillTask");
		Assert.Equal ("5/5", task.taskStatus.text);
		Assert.Equal ("Done", PlayerPrefs.GetString ("KillTask"));
		Assert.Equal ("Claim", Label (task));
	}

	[Fact]
	public void ClaimPaysADoneTaskOnce () {
		OpenTask ("KillTask");
		// Claiming a task that is not done only shows the in-progress dialog.
		Press ("KillTask ActionBtn");
		Assert.Equal ("Task is in progress!", Get<Zalrotro.DialogBox> ("TaskNotDone").title.text);
		Press ("TaskNotDone ButtonPressed");

		PlayerPrefs.SetInt ("DailyChiefs", 5);
		PlayerPrefs.SetFloat ("Timer", 300f);
		Program.Boot ();
		OpenTask ("KillTask");
		// The kill task pays 50 gold and the timer task 200 cash. TotalDailyTask counts one claim
		// and drops to 0 once both are claimed, which sets DailyTaskAll to Done.
		Press ("KillTask ActionBtn");
		Assert.Equal ("Claimed", PlayerPrefs.GetString ("KillTask"));
		Assert.Equal (50, PlayerPrefs.GetInt ("total_gold"));
		Assert.Equal (1, PlayerPrefs.GetInt ("TotalDailyTask"));
		Assert.Equal ("NotDone", PlayerPrefs.GetString ("DailyTaskAll"));
		Press ("TimerTask ActionBtn");
		Assert.Equal (200, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal ("Done", PlayerPrefs.GetString ("DailyTaskAll"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalDailyTask"));

		// A second claim only shows Already Claimed, and gold stays at 50.
		Press ("KillTask ActionBtn");
		Assert.Equal ("Already Claimed", Get<Zalrotro.DialogBox> ("TaskClaimedDone").title.text);
		Assert.Equal (50, PlayerPrefs.GetInt ("total_gold"));
	}

	[Fact]
	public void TasksStartAnewOnANewDayAndKeepTheirStateWithinOne () {
		// On the same day a reboot keeps the claimed state and the kill count.
		PlayerPrefs.SetString ("KillTask", "Claimed");
		PlayerPrefs.SetInt ("DailyChiefs", 3);
		Program.Boot ();
		Assert.Equal ("Claimed", PlayerPrefs.GetString ("KillTask"));
		Assert.Equal (3, GameConstants.getDailyChiefs ());

		// A past DailyTaskDate makes the next boot reset the tasks to NotDone, TotalDailyTask to
		// 2, Timer to 0 and the kill count to 0.
		PlayerPrefs.SetString ("DailyTaskDate", "2000-01-01");
		PlayerPrefs.SetString ("DailyTaskAll", "Done");
		PlayerPrefs.SetFloat ("Timer", 100f);
		Program.Boot ();
		Assert.Equal ("NotDone", PlayerPrefs.GetString ("KillTask"));
		Assert.Equal ("NotDone", PlayerPrefs.GetString ("DailyTaskAll"));
		Assert.Equal (2, PlayerPrefs.GetInt ("TotalDailyTask"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("Timer"));
		Assert.Equal (0, GameConstants.getDailyChiefs ());
	}
}
