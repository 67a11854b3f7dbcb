/*
 * Drives one daily task row in a task list. The row's progress lives in PlayerPrefs under the
 * GameObject's name as "NotDone", "Done" or "Claimed", and a shared TotalDailyTask counter tracks
 * the remaining rewards. A caller configures the row through setReward, setTaskTitle and either
 * setTimerStatus or setKillStatus. Timer tasks then count down in Update, while kill_target tasks
 * compare GameConstants.getDailyChiefs with their target in UpdateKills, run from Start or
 * UpdateRecords. Reaching the goal turns NotDone into Done, and ActionBtn pays a Done reward once,
 * marks it Claimed and decrements the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyTaskComponent : MonoBehaviour {
    public Text rewardText;
    public AudioClip clicked;
    public AudioClip Completed;
    public AudioClip Collected;
    public Text taskStatus;
    public Image bar;
    public Button btn;
    public Text TaskTitle;
    public Sprite icooGold, iconCash;
    public Image RewardIcon;

    public string taskType;
    private bool isTime;
    private int totalKill;
    private int kills;
    public float timer;
    public float totalTime;
    private GameController GC;
    bool isKilled;
    public string rewardType;
    public int rewardValue;
    /// <summary>
    /// Each enable resets the button to In Progress and makes it clickable; Update or UpdateKills
    /// then overwrite the label from the stored state.
    /// </summary>
    void OnEnable () {
        btn.GetComponentInChildren<Text> ().text = "In Progress";
		GC = FindObjectOfType<GameController> ();
        btn.interactable = true;
    }
    /// <summary>
    /// Reruns the kill check, so callers can refresh progress after new kills without re-enabling
    /// the object.
    /// </summary>
    public void UpdateRecords () {
        Start ();
    }

    void Start () {
        if (taskType.Equals ("kill_target")) {
            UpdateKills ();
        }
    }
    void Sound (AudioClip aud) {
        if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
            this.GetComponent<AudioSource> ().PlayOneShot (aud);
            print ("Name Sound of  : " + this.gameObject.name);
        }
    }
    // Update is called once per frame
    void Update () {
        // isTime is set only by setTimerStatus and cleared once a final state is shown, so only a
        // configured timer task checks its state and counts down.
        if (isTime) {
            if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Done")) {
                OnCompletedUI ();
                btn.interactable = true;
                isTime = false;
            } else if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
                PlayerPrefs.SetInt ("TotalDailyTask", PlayerPrefs.GetInt ("TotalDailyTask") - 1);
                taskStatus.text = String.Format ("{0:0}:{1:00}", 0, 0);
                bar.fillAmount = 1;
                btn.GetComponentInChildren<Text> ().text = "Claimed";
                isTime = false;
            } else {
                // The label floors to whole minutes and seconds, so 470.6 seconds shows 7:50, and
                // the bar shows the remaining fraction of totalTime.
                timer -= Time.deltaTime;
                int minutes = Mathf.FloorToInt (timer / 60F);
                int seconds = Mathf.FloorToInt (timer - minutes * 60);
                taskStatus.text = string.Format ("{0:0}:{1:00}", minutes, seconds);
                bar.fillAmount = timer / totalTime;
                // At zero the countdown stops; only a NotDone task changes to Done, plays the
                // completion sound and shows Claim.
                if (timer <= 0) {
                    isTime = false;
                    if (PlayerPrefs.GetString (this.gameObject.name).Equals("NotDone")) {
                        PlayerPrefs.SetString (this.gameObject.name, "Done");
                        btn.GetComponentInChildren<Text> ().text = "Claim";
                        Sound (Completed);
                        OnCompletedUI ();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the finished look: a full bar, a Claim label, and 0:00 for timer tasks or
    /// target/target for kill tasks; other task types only get the full bar.
    /// </summary>
    void OnCompletedUI () {
        bar.fillAmount = 1;
        if (taskType == "timer") {
            btn.GetComponentInChildren<Text> ().text = "Claim";
            taskStatus.text = String.Format ("{0:0}:{1:00}", 0, 0);
        } else if (taskType == "kill_target") {
            btn.GetComponentInChildren<Text> ().text = "Claim";
            taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
        }
    }
    public void UpdateKills () {
        if (taskType.Equals ("kill_target")) {
            if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
                taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                btn.GetComponentInChildren<Text> ().text = "Claimed";
				PlayerPrefs.SetInt ("TotalDailyTask", PlayerPrefs.GetInt ("TotalDailyTask") - 1);
                bar.fillAmount = 1;
            } else if (isKilled) {
                OnCompletedUI ();
            } else {
                // Multiplying by 1.0f forces float division, so 3 kills of a 5 target fill 0.6
                // instead of 0. totalKill must be set by setKillStatus first.
                bar.fillAmount = GameConstants.getDailyChiefs () * 1.0f / totalKill;
                taskStatus.text = GameConstants.getDailyChiefs ().ToString () + "/" + totalKill.ToString ();
				// Once the count reaches the target the text is capped, so 7 kills of 5 shows 5/5.
				if (GameConstants.getDailyChiefs() >= totalKill && !isKilled) {
                    taskStatus.text = totalKill.ToString () + "/" + totalKill.ToString ();
                    if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
                        PlayerPrefs.SetString (this.gameObject.name, "Done");
                    }
                    Sound (Completed);
                    OnCompletedUI ();
                    // isKilled sends later calls straight to OnCompletedUI, so the completion
                    // sound plays once per component.
                    isKilled = true;
                }
            }
        }
    }
    public void setTimerStatus (float time) {
        totalTime = time * 60;
        // time is in minutes, and the stored Timer value in seconds is subtracted: 10 minutes with
        // 130 seconds stored gives totalTime 600 and timer 470.
        timer = totalTime - PlayerPrefs.GetFloat ("Timer");
        print ("Game Time : " + PlayerPrefs.GetFloat ("Timer")+"  Total Time : "+totalTime);
        isTime = true;
    }
    public void setKillStatus (int totalTarget) {
        totalKill = totalTarget;
    }
    /// <summary>
    /// Only cash and gold update the label and icon, but the type and value are stored for
    /// ActionBtn either way.
    /// </summary>
    public void setReward (string type, int value) {
        if (type == "cash") {
            rewardText.text = "Cash " + value;
            RewardIcon.sprite = iconCash;
        } else if (type == "gold") {
            rewardText.text = "Gold " + value;
            RewardIcon.sprite = icooGold;
        }
        rewardType = type;
        rewardValue = value;
    }
    public void setTaskTitle (string title) {
        TaskTitle.text = title;
    }
    /// <summary>
    /// The result depends on the stored state: NotDone and Claimed only show an information popup,
    /// while Done pays the reward.
    /// </summary>
    public void ActionBtn () {
        Sound (clicked);
        print (PlayerPrefs.GetInt ("TotalDailyTask"));
        if (PlayerPrefs.GetString (this.gameObject.name).Equals ("NotDone")) {
            GameController GC=FindObjectOfType<GameController>();
            GameObject pop =Instantiate(GC.popup);
            pop.name="TaskNotDone";
            pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Task is in progress!", "Complete it to claim your reward.", "OK", "ok");
			pop.gameObject.transform.SetParent (GC.gameObject.transform, false);
        } else if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Claimed")) {
            GameController GC=FindObjectOfType<GameController>();
            GameObject pop =Instantiate(GC.popup);
            // Once no claimable tasks remain, the message also tells the player to come back
            // tomorrow.
            if (PlayerPrefs.GetInt ("TotalDailyTask") <= 0) {
                pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Already Claimed", "You have claimed this reward \n already Come back tomorrow for more", "OK", "ok");
            } else {
                pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Already Claimed", "You have claimed this reward", "OK", "ok");
            }
            pop.name="TaskClaimedDone";
			pop.gameObject.transform.SetParent (GC.gameObject.transform, false);
            print ("Total daily tasks : _ " + PlayerPrefs.GetString ("DailyTaskAll") + " _ " + PlayerPrefs.GetInt ("TotalDailyTask"));
        } else if (PlayerPrefs.GetString (this.gameObject.name).Equals ("Done")) {
            GameController GC=FindObjectOfType<GameController>();
            GameObject pop =Instantiate(GC.popup);
			// The reward is added before the state changes to Claimed; the state write below is
			// what stops a second payout on the next press.
			if (rewardType == "cash") {
				GC.UpdateCash (rewardValue);
                pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Task Completed!", "Congrats! You got " + rewardValue + " Cash Reward!", "CONTINUE", "ok");
			} else if (rewardType == "gold") {
				GC.UpdateGold (rewardValue);
                pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Task Completed!", "Congrats! You got " + rewardValue + " Gold Reward!", "CONTINUE", "ok");
			}
            pop.name="TaskDone";
			pop.gameObject.transform.SetParent (GC.gameObject.transform, false);
            Sound (Collected);
            btn.GetComponentInChildren<Text> ().text = "Claimed!";
            PlayerPrefs.SetString (this.gameObject.name, "Claimed");
			PlayerPrefs.SetInt ("TotalDailyTask", PlayerPrefs.GetInt ("TotalDailyTask") - 1);
			// When the last reward is collected, all daily tasks are marked Done and the counter
			// is reset to zero.
			if (PlayerPrefs.GetInt ("TotalDailyTask") <= 0) {
				PlayerPrefs.SetString ("DailyTaskAll", "Done");
				PlayerPrefs.SetInt ("TotalDailyTask",0);
			}
            print ("Total daily tasks : _ " + PlayerPrefs.GetString ("DailyTaskAll") + " _ " + PlayerPrefs.GetInt ("TotalDailyTask"));
        }
    }
}
