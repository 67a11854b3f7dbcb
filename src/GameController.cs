using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Menu scene: shows one menu panel at a time and goes back along the way it came, keeps the saved
/// cash, gold and XP, and sets up the daily task rows, whose states it saves anew on the first start
/// of each day.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController Instance;
	public GameObject popup;
	public Text cashTxt;
	public GameObject[] menus;
	public GameObject[] taskPanels;
	public DailyTask[] dailyTasks;

	[System.Serializable]
	public class DailyTask {
		public DailyTaskComponent row;
		public string title;
		// Minutes for a "timer" row, kills for a "kill_target" row.
		public int target;
		public string rewardType;
		public int rewardValue;
	}

	string currentMenu = "MainMenu";
	List<string> way = new List<string> ();

	void Awake () {
		Instance = this;
		cashTxt.text = PlayerPrefs.GetInt ("total_cash").ToString ();
		string today = System.DateTime.Now.ToString ("yyyy-MM-dd");
		if (PlayerPrefs.GetString ("DailyTaskDate") != today) {
			PlayerPrefs.SetString ("DailyTaskDate", today);
			foreach (DailyTask task in dailyTasks) {
				PlayerPrefs.SetString (task.row.gameObject.name, "NotDone");
			}
			PlayerPrefs.SetInt ("TotalDailyTask", dailyTasks.Length);
			PlayerPrefs.SetString ("DailyTaskAll", "NotDone");
			PlayerPrefs.SetFloat ("Timer", 0f);
			PlayerPrefs.SetInt ("DailyChiefs", 0);
		}
		foreach (DailyTask task in dailyTasks) {
			task.row.setTaskTitle (task.title);
			task.row.setReward (task.rewardType, task.rewardValue);
			if (task.row.taskType == "timer") {
				task.row.setTimerStatus (task.target);
			} else {
				task.row.setKillStatus (task.target);
			}
		}
	}

	public void OpenMenu (string name) {
		if (name != currentMenu) {
			way.Add (currentMenu);
		}
		ShowMenu (name);
	}

	void ShowMenu (string name) {
		currentMenu = name;
		foreach (GameObject menu in menus) {
			menu.SetActive (menu.name == name);
		}
	}

	public void OpenTask (string name) {
		foreach (GameObject task in taskPanels) {
			task.SetActive (task.name == name);
		}
	}

	public void Back () {
		if (currentMenu == "MainMenu") {
			FindObjectOfType<ButtonClickActions> ().exitPanel.SetActive (true);
		} else if (way.Count > 0) {
			ShowMenu (way [way.Count - 1]);
			way.RemoveAt (way.Count - 1);
		} else {
			ShowMenu ("MainMenu");
		}
	}

	public void UpdateCash (int value) {
		PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") + value);
		cashTxt.text = PlayerPrefs.GetInt ("total_cash").ToString ();
	}

	public void UpdateGold (int value) {
		PlayerPrefs.SetInt ("total_gold", PlayerPrefs.GetInt ("total_gold") + value);
	}

	public void UpdateXP (int value) {
		PlayerPrefs.SetInt ("total_xp", PlayerPrefs.GetInt ("total_xp") + value);
	}
}
