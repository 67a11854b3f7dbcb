/*
 * Handles menu buttons and the sound and music settings. Awake writes "True" for the Sounds and
 * Musics preferences on first run, then applies them to the music source and the two toggles. The
 * stored values are the strings bool.ToString produces, and every check compares against "True".
 * Start keeps the first instance in the static field and finds the GameController that
 * actionOfButton calls. actionOfButton dispatches on a command string to open menus, log analytics
 * screen names, grant currency, show popups or load a scene; unmatched strings do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class ButtonClickActions : MonoBehaviour {
	public GameController GC;

	public Toggle Sounds,Musics;
	public AudioSource MusicSource;
	public AudioClip ClickSound;
	public GameObject exitPanel;
	public UIManager ref_UIManager;
	public static ButtonClickActions instance;
	public GameObject moreGames;
	void Awake()
	{
		if(!PlayerPrefs.HasKey("Sounds"))
		{
			PlayerPrefs.SetString ("Sounds", "True");}
		if(!PlayerPrefs.HasKey("Musics"))
		{PlayerPrefs.SetString ("Musics", "True");}
		// An inspector reference takes priority; the scene is searched only when none is assigned.
		if(ref_UIManager==null)
		{
			ref_UIManager=FindObjectOfType<UIManager>();
		}
		musicSetting ();
		soundSetting ();
	}
	// Use this for initialization
	void Start () {
		// Later instances leave instance pointing at the first one registered.
		if(instance==null)
		{
			instance = this;
		}
		GC = FindObjectOfType<GameController> ();
    }
	public void PlayButtonPressed()
	{
		// A missing key or "NotSet" starts play directly, and the key is then written so it exists
		// afterward. Any other value opens mission selection instead, a path that plays no click
		// sound.
		if(!PlayerPrefs.HasKey("Level_Completed") || PlayerPrefs.GetString ("Level_Completed").Equals("NotSet"))
		{
			click ();
	        ref_UIManager.PlayGame();
			PlayerPrefs.SetString ("Level_Completed", "NotSet");
		}
		else
		{
			actionOfButton ("MissionSelection");
		}
	}
	public void PlaGame()
	{
		click ();
		ref_UIManager.PlayGame();
	}
	// Update is called once per frame
	void Update () {
	}
	public void click()
	{
		// Reads the preference on every click, so a change made through setSound takes effect at
		// once.
		if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
			this.GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		}
	}
	void musicSetting()
	{
		if (PlayerPrefs.GetString ("Musics").Equals ("True")) {
			MusicSource.Play ();
			Musics.isOn = true;
		} else {
			MusicSource.Stop ();
			Musics.isOn = false;
		}
	}
	/// <summary>
	/// Only mirrors the stored value onto the toggle; sound effects are gated by each caller
	/// reading the preference itself.
	/// </summary>
	void soundSetting()
	{
		if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
			Sounds.isOn = true;
		} else {
			Sounds.isOn = false;
		}
	}
	public void setSound(bool s)
	{
		// bool.ToString writes "True" or "False", matching the comparisons used elsewhere.
		PlayerPrefs.SetString ("Sounds", (s.ToString ()));
		print ("Sound is " + s.ToString ());
	}
	public void setMusic(bool m)
	{
		PlayerPrefs.SetString ("Musics", (m.ToString ()));
		// Reapplied immediately so the music source starts or stops as soon as the toggle changes.
		musicSetting ();
		print ("Music is " + m.ToString ());
	}
	/// <summary>
	/// Most commands play the click sound, and many report a screen name to analytics before
	/// opening a menu. MissionSelection, cash, gold, xp and energy do neither.
	/// </summary>
	public void actionOfButton(string btn_type)
	{
		if (btn_type == "StorePage") {
			click ();
			GC.OpenMenu ("StorePage");
		}
		else if (btn_type == "SkinPage") {
			click ();
			GC.OpenMenu ("SkinPage");
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Skin_Store_Screen");
		}
		else if (btn_type == "MissionSelection") {
			GC.OpenMenu ("MissionSelection");
		}
		else if (btn_type == "play_to_levels") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Mission_Selection_Screen");
			click ();
			GC.OpenMenu ("SeasonSelection");
		}
		else if (btn_type == "game_tasks") {
			click ();
			GC.OpenMenu ("Tasks");
			GC.OpenTask ("DailyTasks");
		}
		else if (btn_type == "achievements") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Game_Achevements_Screen");
			click ();
			GC.OpenTask ("GameAch");
		}
		else if (btn_type == "leaderboard") {
			click ();
			// Loads the scene at build index 3 directly instead of opening a menu.
			Application.LoadLevel (3);
		}
		else if (btn_type == "daily_tasks") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Daily_Task_Screen");
			click ();
			GC.OpenTask ("DailyTasks");
		}
		else if (btn_type == "back_to_main") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("Home_Screen");
			click ();
			GC.OpenMenu ("MainMenu");
		}
		else if (btn_type == "GunStore") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("GunStore_Screen");
			click ();
			GC.OpenMenu ("GunStore");
		}
		else if (btn_type == "settings") {
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics("settings_Screen");
			Zalrotro.IntegrationManager.Instance.SettingsGamePanel ();
			GC.OpenMenu ("Settings");
			click ();
		}
		else if (btn_type == "cash") {
			// Fixed grants on each press: 50 cash, 100 gold or 10 XP.
			GC.UpdateCash (50);
		}
		else if (btn_type == "gold") {
			GC.UpdateGold (100);
		}
		else if (btn_type == "xp") {
			GC.UpdateXP (10);
		}
		else if (btn_type == "energy") {
		}
		else if (btn_type == "back") {
			click ();
			Zalrotro.IntegrationManager.Instance.UpdateAnalytics ("exit");
			GC.Back ();
		}
		else if (btn_type == "PopUpBeforeVideo") {
			click ();
			// A new popup copy is created on every press. Parenting it with worldPositionStays
			// false keeps its local layout under the GameController object.
			GameObject pop =Instantiate(GC.popup);
			pop.name="WatchVideo";
			pop.GetComponent<Zalrotro.DialogBox> ().setDialog ("Watch Video!", "Watch Video and get reward of 100 Cash", "Watch Now", "RewardedVideo");
			pop.gameObject.transform.SetParent (GC.gameObject.transform, false);
		}
		else if (btn_type == "rateus") {
			click ();
			// Opens the store listing built from this build's application identifier.
			Application.OpenURL ("https://play.google.com/store/apps/details?id="+Application.identifier);
		}
		else if (btn_type == "moregames") {
			click ();
			moreGames.SetActive (true);
		}
	}

	/// <summary>
	/// Exit confirmation: "no" hides the panel and "yes" quits; any other command is ignored.
	/// </summary>
	public void additionalButtons(string cmd)
	{
		if(cmd.Equals("no"))
		{
			exitPanel.SetActive(false);
		}
		else if(cmd.Equals("yes"))
		{
			Application.Quit();
		}
	}
}
