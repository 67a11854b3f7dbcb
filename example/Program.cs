/*
 * Builds the menu level and the hunt level in code and lets console lines act as a player's button
 * presses. Boot registers one builder per level in Application.levels and loads level 0. The
 * builder creates named game objects, attaches the game's components and fills their fields. Main
 * then reads lines until input ends or the game asks to quit. Each line goes to Command, which can
 * advance time, print the active hierarchy or the saved prefs, or call a method on an active
 * object's component and then play one frame so Start, Update and coroutines react.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Builds the menu (level 0) and the hunt (level 1) from the game's classes
/// with inspector values, as the scene files would, then passes a player's button presses in.
/// </summary>
public static class Program {
	/// <summary>
	/// One order shared by store prices, skin sprites, weapon rows and the player's weapon objects,
	/// so index i means the same gun everywhere; for i = 2 (M4) the builders give CashToBuyTime
	/// 300, GunSkinPrice 1200 and W_Price 1500.
	/// </summary>
	static readonly string[] Guns = { "Shotgun", "MP5", "M4", "AK47" };

	public static void Main () {
		Boot ();
		Console.WriteLine ("Main menu. Type <object> <method> [argument], wait <seconds>, show or prefs.");
		string line;
		// quit is tested before each read, so no further line is read once a pressed method has
		// called Application.Quit.
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Command (line));
		}
	}

	/// <summary>Registers both levels, loads the menu and plays its first frame.</summary>
	public static void Boot () {
		// Both builders must be in the table before any LoadLevel call, since LoadLevel looks the
		// level up there; UIManager.PlayGame later loads level 1 through the same table.
		Application.levels [0] = Menu;
		Application.levels [1] = Hunt;
		Application.LoadLevel (0);
		// One frame right after loading runs the Start methods of the menu's components before the
		// first command.
		Engine.Frame ();
	}

	/// <summary>One line of input: a button press, wait, show or prefs; returns what to print.</summary>
	public static string Command (string line) {
		// At most three words, so the third keeps any spaces inside it; "GameController OpenMenu
		// StorePage" gives object, method and one string argument.
		string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		// "wait 2" plays round(2 / 0.1) = 20 frames; the number is parsed with a dot as the
		// decimal separator whatever the machine's culture. "wait" with any other word count falls
		// through to the object lookup below.
		if (words [0] == "wait" && words.Length == 2) {
			Engine.Play (float.Parse (words [1], CultureInfo.InvariantCulture));
			return "";
		}
		if (words [0] == "show") return Show ();
		if (words [0] == "prefs") return string.Join ("\n", PlayerPrefs.saved.Select (p => p.Key + " = " + p.Value));
		// Find only matches objects active in the hierarchy, so a hidden panel's buttons are
		// reported as missing.
		GameObject target = GameObject.Find (words [0]);
		if (target == null || words.Length < 2) return "no active object " + words [0] + " with a method to press";
		string[] args = words.Skip (2).ToArray ();
		// Components are tried in the order they were added, with the Transform first. The first
		// one with a public method of that name and argument count wins, and later components are
		// not tried.
		foreach (Component c in target.GetComponents<Component> ()) {
			MethodInfo m = c.GetType ().GetMethods ().FirstOrDefault (x => x.Name == words [1] && x.GetParameters ().Length == args.Length);
			if (m == null) continue;
			try {
				// Each word is converted to its parameter's type, so "5" becomes an int for an int
				// parameter. An exception thrown inside the method arrives wrapped by Invoke,
				// hence InnerException; a failed conversion has no inner exception and reports its
				// own message.
				m.Invoke (c, args.Select ((a, i) => Convert.ChangeType (a, m.GetParameters () [i].ParameterType, CultureInfo.InvariantCulture)).ToArray ());
				// The frame lets work started by the press finish; a rewarded video requested by
				// DialogBox reports back on this frame.
				Engine.Frame ();
			} catch (Exception e) {
				return "error: " + (e.InnerException ?? e).Message;
			}
			string said = Application.openedURL != null ? "opens " + Application.openedURL : "";
			// Cleared after reporting so the next press does not repeat the same URL.
			Application.openedURL = null;
			// A quit request is reported in place of any opened URL.
			return Application.quit ? "the game quits" : said;
		}
		return "no method " + words [1] + " on " + words [0];
	}

	static string Show () {
		StringBuilder s = new StringBuilder ();
		// Only roots start the walk; children are reached through the recursion, in the order they
		// were parented.
		foreach (GameObject g in Engine.objects.Where (o => o.transform.parent == null)) Show (g, "", s);
		return s.ToString ().TrimEnd ();
	}

	static void Show (GameObject g, string indent, StringBuilder s) {
		// An inactive object hides its whole subtree from the listing.
		if (!g.activeInHierarchy) return;
		s.Append (indent + g.name);
		foreach (Text t in g.GetComponents<Text> ()) s.Append (" \"" + t.text + "\"");
		foreach (Toggle t in g.GetComponents<Toggle> ()) s.Append (t.isOn ? " [on]" : " [off]");
		foreach (Image i in g.GetComponents<Image> ()) s.Append (" bar " + i.fillAmount.ToString ("0.00"));
		// Objects at the origin, such as every UI object here, print without a position.
		if (g.transform.position.magnitude > 0) s.Append (" at " + g.transform.position);
		s.AppendLine ();
		foreach (Transform child in g.transform) Show (child.gameObject, indent + "  ", s);
	}

	/// <summary>
	/// The parent is set before SetActive, so the activeness computed for the object already
	/// includes the parent's.
	/// </summary>
	static GameObject Go (string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// The new object is named for the field it fills, which is the name Command and Show use for
	/// it.
	/// </summary>
	static T Add<T> (string name, GameObject parent, bool active = true) where T : Component, new () {
		return Go (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Only a named object with no content; the name is what identifies it in printed output.
	/// </summary>
	static T Asset<T> (string name) where T : UnityEngine.Object, new () {
		return new T { name = name };
	}

	/// <summary>
	/// The popup sits under the inactive root "Prefabs", so it stays out of Find and Show and its
	/// DialogBox is not woken. Every field is filled here before any Awake runs, because the
	/// level's objects are only woken after this builder returns.
	/// </summary>
	static void Menu () {
		GameObject prefabs = Go ("Prefabs", null, false);
		GameObject popup = Go ("Popup", prefabs);
		Zalrotro.DialogBox dialog = popup.AddComponent<Zalrotro.DialogBox> ();
		dialog.title = Add<Text> ("Title", popup);
		dialog.message = Add<Text> ("Message", popup);
		dialog.buttonText = Add<Text> ("Button", popup);

		GameObject canvas = Go ("GameController", null);
		GameController gc = canvas.AddComponent<GameController> ();
		gc.popup = popup;
		gc.cashTxt = Add<Text> ("Cash", canvas);
		// Panels are indexed below by position: 2 SkinPage, 5 Tasks, 6 GunStore, 7 Settings. Only
		// MainMenu starts active, matching GameController's starting currentMenu.
		gc.menus = new [] { "MainMenu", "StorePage", "SkinPage", "MissionSelection", "SeasonSelection", "Tasks", "GunStore", "Settings" }
			.Select (n => Go (n, canvas, n == "MainMenu")).ToArray ();
		GameObject tasks = gc.menus [5];
		gc.taskPanels = new [] { Go ("DailyTasks", tasks), Go ("GameAch", tasks, false) };
		// GameController.Awake saves each row's state under its object name, so "TimerTask" and
		// "KillTask" become prefs keys. The targets are 5 minutes and 5 kills.
		gc.dailyTasks = new [] {
			Task (gc.taskPanels [0], "TimerTask", "timer", "Hunt for 5 minutes", 5, "cash", 200),
			Task (gc.taskPanels [0], "KillTask", "kill_target", "Hunt 5 animals", 5, "gold", 50)
		};

		GameObject buttons = Go ("Buttons", null);
		buttons.AddComponent<AudioSource> ();
		ButtonClickActions actions = buttons.AddComponent<ButtonClickActions> ();
		actions.Sounds = Add<Toggle> ("Sounds", gc.menus [7]);
		actions.Musics = Add<Toggle> ("Musics", gc.menus [7]);
		actions.MusicSource = Add<AudioSource> ("Music", buttons);
		actions.MusicSource.clip = Asset<AudioClip> ("menu music");
		actions.ClickSound = Asset<AudioClip> ("click");
		actions.exitPanel = Go ("ExitPanel", canvas, false);
		actions.moreGames = Go ("MoreGames", canvas, false);
		Add<UIManager> ("UIManager", null);
		// The same popup template is handed to IntegrationManager as its DialogBox.
		Add<Zalrotro.IntegrationManager> ("IntegrationManager", null).DialogBox = popup;

		GunStoreController shop = Add<GunStoreController> ("GunStoreController", null);
		// Prices grow with the index: the Shotgun's time costs 100 and its skin 400, the AK47's
		// 400 and 1600. The buy time of 300 is the same for all.
		shop.AllGunsStat = Guns.Select ((gun, i) => new GunStoreController.GunStats {
			GunName = gun, TotalBuyTime = 300, CashToBuyTime = 100 * (i + 1), GunSkinPrice = 400 * (i + 1)
		}).ToArray ();
		shop.GrenadeCount = 2;
		shop.CashToBuyGrenade = 150;

		GameObject store = gc.menus [6];
		GunStoreUICnotroller ui = store.AddComponent<GunStoreUICnotroller> ();
		ui.ShotGunText = Add<Text> ("ShotgunTime", store);
		ui.MP5Text = Add<Text> ("MP5Time", store);
		ui.M4Text = Add<Text> ("M4Time", store);
		ui.AK47Text = Add<Text> ("AK47Time", store);
		ui.GrenadeText = Add<Text> ("Grenades", store);
		ui.Weapon_Meta = Guns.Select ((gun, i) => Weapon (store, gun, 500 * (i + 1))).ToArray ();
		ui.StartButton = Go ("StartButton", store, false);
		ui.SkinPanel = gc.menus [2];
		ui.NotEnoughMoney = Go ("NotEnoughMoney", canvas, false);
		ui.PurchaseTimeUp = Go ("PurchasePopUp", canvas, false);
		ui.ItemName = Add<Text> ("ItemName", ui.PurchaseTimeUp);
		ui.EarnedCash = Go ("EarnedCash", canvas, false);
		ui.VideoNotAvaible = Go ("VideoNotAvailable", canvas, false);

		GameObject skins = gc.menus [2];
		GunSkinUI skin = skins.AddComponent<GunSkinUI> ();
		skin.PriceLable = Go ("PriceLabel", skins);
		skin.Price = Add<Text> ("Price", skin.PriceLable);
		skin.GunNameText = Add<Text> ("GunName", skins);
		skin.GunBg = Add<Image> ("GunBg", skins);
		skin.BuyButton = Go ("BuyButton", skins);
		skin.EquipButton = Go ("EquipButton", skins);
		skin.DefaultSprite = Guns.Select (gun => Asset<Sprite> (gun + " default")).ToArray ();
		skin.PurchaseSprite = Guns.Select (gun => Asset<Sprite> (gun + " skin")).ToArray ();
		skin.checkBox = Guns.Select (gun => Add<Image> (gun + "Check", skins)).ToArray ();
		skin.StorePanel = store;
		skin.ref_GunStoreUIController = ui;
	}

	/// <summary>
	/// Builds one task row with its UI parts and returns the config GameController pairs with it.
	/// The row's object name becomes its prefs key.
	/// </summary>
	static GameController.DailyTask Task (GameObject panel, string name, string type, string title, int target, string reward, int value) {
		GameObject row = Go (name, panel);
		row.AddComponent<AudioSource> ();
		DailyTaskComponent task = row.AddComponent<DailyTaskComponent> ();
		task.taskType = type;
		task.TaskTitle = Add<Text> ("Title", row);
		task.rewardText = Add<Text> ("Reward", row);
		task.RewardIcon = Add<Image> ("RewardIcon", row);
		task.taskStatus = Add<Text> ("Status", row);
		task.bar = Add<Image> ("Bar", row);
		task.btn = Add<Button> ("Action", row);
		// The action button carries its own caption as a child Text.
		Add<Text> ("Label", task.btn.gameObject);
		task.iconCash = Asset<Sprite> ("cash");
		task.icooGold = Asset<Sprite> ("gold");
		task.clicked = Asset<AudioClip> ("clicked");
		task.Completed = Asset<AudioClip> ("completed");
		task.Collected = Asset<AudioClip> ("collected");
		return new GameController.DailyTask { row = task, title = title, target = target, rewardType = reward, rewardValue = value };
	}

	/// <summary>
	/// UP_Value has three upgrade prices, while each stat array has four values. Equip and Equipped
	/// start hidden and Buy starts shown.
	/// </summary>
	static GunStoreUICnotroller.Weapons_Meta Weapon (GameObject store, string gun, int price) {
		GameObject row = Go (gun, store);
		GameObject upgrade = Go ("Upgrade", row);
		return new GunStoreUICnotroller.Weapons_Meta {
			Weapon = gun, W_Price = price,
			B_btn = Go ("Buy", row), UP_btn = upgrade, Upgrade_Text = Add<Text> ("Price", upgrade),
			Equip_btn = Go ("Equip", row, false), Equipped_btn = Go ("Equipped", row, false),
			UP_Value = new [] { 200, 400, 800 },
			D_Val = new [] { 0.4f, 0.6f, 0.8f, 1f }, FR_Val = new [] { 0.3f, 0.5f, 0.7f, 0.9f }, C_Val = new [] { 0.5f, 0.6f, 0.7f, 0.8f },
			Damage = Add<Image> ("Damage", row), FireRate = Add<Image> ("FireRate", row), Capacity = Add<Image> ("Capacity", row)
		};
	}

	static void Hunt () {
		GameObject points = Go ("SpawnPoints", null);
		// Three spawn points as x, z and a turn about the vertical axis in degrees, such as (30,
		// -20) facing 90.
		Transform[] spawns = { Point (points, 0, 0, 0), Point (points, 30, -20, 90), Point (points, -25, 10, 180) };

		GameObject player = Go ("Player", null);
		// Tagged so that lookups by the "Player" tag find this object.
		player.tag = "Player";
		player.AddComponent<PlayerPositionSwitcher> ().randomPoints = spawns;
		PlayerWeapons weapons = player.AddComponent<PlayerWeapons> ();
		// Weapon objects start inactive and are named exactly as in Guns. InputControl.GetGunName
		// looks up prefs keys built from these names plus "_Equipped", and a weapon counts as held
		// while its object is active.
		weapons.weaponOrder = Guns.Select (gun => Go (gun, player, false)).ToArray ();

		InGameController game = Add<InGameController> ("InGameController", null);
		game.inputcontroller = player.AddComponent<InputControl> ();
		game.menucontroller = player.AddComponent<MainMenu> ();
		game.playerweapons = weapons;
		game.cameraconroller = player.AddComponent<CameraControl> ();
		game.visiblebody = player.AddComponent<VisibleBody> ();
		game.ref_GunSelectionScript = Add<GunSelectionScript> ("GunSelection", null);

		GamePlayController gameplay = Add<GamePlayController> ("GamePlayController", null);
		gameplay.gameOverPanel = Go ("GameOver", gameplay.gameObject, false);

		// One animal of each kind at its own spot on the ground plane.
		Beast (Animal.Animals.Deer, 20, 15);
		Beast (Animal.Animals.Bear, -20, 25);
		Beast (Animal.Animals.Rhino, 25, -25);
		Beast (Animal.Animals.Rabit, -15, -10);
	}

	/// <summary>
	/// y stays 0 so the point lies on the ground plane the nav code samples.
	/// </summary>
	static Transform Point (GameObject parent, float x, float z, float turn) {
		Transform t = Go ("Spawn", parent).transform;
		t.position = new Vector3 (x, 0, z);
		t.localEulerAngles = new Vector3 (0, turn, 0);
		return t;
	}

	static void Beast (Animal.Animals kind, float x, float z) {
		// The object is named after the enum value, so "Deer" or "Bear" is the name Command and
		// Show use.
		GameObject g = Go (kind.ToString (), null);
		g.transform.position = new Vector3 (x, 0, z);
		g.AddComponent<Animation> ();
		Animal animal = g.AddComponent<Animal> ();
		animal.TypeOfAnimal = kind;
		animal.agent = g.AddComponent<NavMeshAgent> ();
		animal.walkAnim = new [] { "walk" };
		animal.runAnim = new [] { "run", "gallop" };
		animal.idleAnim = new [] { "idle", "graze" };
		animal.attackAnim = "attack";
		animal.walkRadius = 20;
		animal.Skin = g.AddComponent<SkinnedMeshRenderer> ();
		animal.Skin.materials = new [] { Asset<Material> ("plain") };
		// Skin starts with one material, while Mats holds two other materials for the Animal
		// component.
		animal.Mats = new [] { Asset<Material> ("brown"), Asset<Material> ("spotted") };
	}
}
