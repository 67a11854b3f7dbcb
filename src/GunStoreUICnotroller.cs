/*
 * Drives the gun store screen: buying, upgrading and equipping the weapons in Weapon_Meta, buying
 * play time per gun and grenade packs, the reward video, and the shared pop-ups. All progress
 * lives in PlayerPrefs. "total_cash" holds the cash, the weapon name is set to "Bought",
 * "<Weapon>_UP" holds the upgrade level and "<Weapon>_Equipped" holds "true" or "false", alongside
 * the gun time and grenade keys kept by GunStoreController. Each purchase checks cash, writes the
 * keys, then refreshes texts and buttons through UpdateCashText, UpdateAllText and
 * UpdateAllMeta_Values. The pop-ups share one panel whose ItemName text changes, and DisableAll
 * hides the others first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunStoreUICnotroller : MonoBehaviour {
	/// <summary>
	/// Set in Start only while empty, so the first instance to start keeps it.
	/// </summary>
	public static GunStoreUICnotroller Instance;
	public Text ShotGunText, MP5Text,  M4Text, AK47Text, GrenadeText;

	public Text ItemName;
	public Weapons_Meta[] Weapon_Meta;

	public GameObject StartButton, SkinPanel;

	[Header("Pop Ups")]
	public GameObject NotEnoughMoney;
	public GameObject PurchaseTimeUp,EarnedCash, VideoNotAvaible;


	GameController ref_GameController;
	ButtonClickActions ref_ButtonClickActions;

	string SelectedItemName=string.Empty;

	void Awake(){

		// Runs before the GameController reference below is found; UpdateCashText looks it up
		// itself.
		UpdateCashText ();
		ref_GameController = FindObjectOfType<GameController> ();
		ref_ButtonClickActions = FindObjectOfType<ButtonClickActions>();
	}

	void Start () {

		if (Instance == null) {
			Instance = this;
		}
		
		

		UpdateAllMeta_Values ();


		
	}

	/// <summary>
	/// Clears the equip flag of every bought weapon and then equips the one at Weapon_No, so at
	/// most one bought weapon stays equipped.
	/// </summary>
	public void Equip_Weapon(int Weapon_No){

		UnEquip_Weapons ();
		
		PlayerPrefs.SetString ( Weapon_Meta [Weapon_No].Weapon+"_Equipped", "true");
		Weapon_Meta [Weapon_No].Equip_btn.SetActive (false);
		Weapon_Meta [Weapon_No].Equipped_btn.SetActive (true);
		UpdateAllMeta_Values ();

	}

	public void UnEquip_Weapons(){
		for (int i = 0; i <= Weapon_Meta.Length - 1; i++) {
			
			// Weapons that are not bought keep their flag and buttons.
			if (PlayerPrefs.GetString (Weapon_Meta [i].Weapon) == "Bought") {
				
				Weapon_Meta [i].Equip_btn.SetActive (true);
				Weapon_Meta [i].Equipped_btn.SetActive (false);
				
				PlayerPrefs.SetString (Weapon_Meta [i].Weapon + "_Equipped", "false");
				
			}
			
		}
	}

	/// <summary>
	/// Charges W_Price only when total_cash covers it. For example, a price of 500 with 800 cash
	/// leaves 300 and marks the weapon Bought.
	/// </summary>
	public void Buy_Weapon(int Weapon_No){
		if (Weapon_Meta [Weapon_No].W_Price <= PlayerPrefs.GetInt ("total_cash")) {
			
			PlayerPrefs.SetString (Weapon_Meta [Weapon_No].Weapon, "Bought");
			PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - (Weapon_Meta [Weapon_No].W_Price));
			OpenPurchasePopUp (Weapon_No);
			UpdateCashText();
			UpdateAllMeta_Values ();
		} else {
			OpenNotEnoughMoney();
		}

	}

	/// <summary>
	/// The cost is the UP_Value entry at the current level from "&lt;Weapon&gt;_UP", which is 0
	/// before any upgrade. If the level is still within UP_Value, the cost is deducted and the
	/// level goes up by one. For example, UP_Value {100, 250} at level 1 costs 250 and moves to
	/// level 2, after which the upgrade button is hidden.
	/// </summary>
	public void Upgrade_Weapon(int Weapon_No){
		if (Weapon_Meta [Weapon_No].UP_Value [PlayerPrefs.GetInt (Weapon_Meta [Weapon_No].Weapon + "_UP")] <= PlayerPrefs.GetInt ("total_cash")) {
			
			
			if (Weapon_Meta [Weapon_No].UP_Value.Length - 1 >= PlayerPrefs.GetInt (Weapon_Meta [Weapon_No].Weapon + "_UP")) {
				PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - (Weapon_Meta [Weapon_No].UP_Value [PlayerPrefs.GetInt (Weapon_Meta [Weapon_No].Weapon + "_UP")]));
				
				PlayerPrefs.SetInt (Weapon_Meta [Weapon_No].Weapon + "_UP", PlayerPrefs.GetInt (Weapon_Meta [Weapon_No].Weapon + "_UP") + 1);
			} else {
				Weapon_Meta [Weapon_No].UP_btn.SetActive (false);
			}
			OpenUpgradePopUp(Weapon_No);
			UpdateCashText();
			UpdateAllMeta_Values ();
		} else {
			OpenNotEnoughMoney();
		}
		
	}

	/// <summary>
	/// Refreshes each weapon's buttons and stat bars from PlayerPrefs. A bought weapon hides its
	/// buy button and shows the next upgrade price until its level passes the last UP_Value entry.
	/// The equipped weapon shows its Equipped button and the start button.
	/// </summary>
	public void UpdateAllMeta_Values(){
		

		for (int i = 0; i <= Weapon_Meta.Length - 1; i++) {
			if (PlayerPrefs.GetString (Weapon_Meta [i].Weapon) == "Bought") {
				Weapon_Meta [i].B_btn.SetActive (false);
				
				print (Weapon_Meta [i].Weapon + " " + PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP").ToString ());
				
				if (Weapon_Meta [i].UP_Value.Length - 1 >=
					PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP")) {
					Weapon_Meta [i].Upgrade_Text.text = "UPGRADE " + 
						Weapon_Meta [i].UP_Value [
						PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP")
						] + " $";
					
					Weapon_Meta [i].UP_btn.SetActive (true);
				} else {
					Weapon_Meta [i].UP_btn.SetActive (false);
				}				
				// Stat bars are indexed by the level, which can reach UP_Value.Length, so D_Val,
				// FR_Val and C_Val need one more entry than UP_Value.
				if (PlayerPrefs.HasKey (Weapon_Meta [i].Weapon + "_UP")) {				
					Weapon_Meta [i].Damage.fillAmount = Weapon_Meta [i].D_Val [PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP")];				
					Weapon_Meta [i].FireRate.fillAmount = Weapon_Meta [i].FR_Val [PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP")];				
					Weapon_Meta [i].Capacity.fillAmount = Weapon_Meta [i].C_Val [PlayerPrefs.GetInt (Weapon_Meta [i].Weapon + "_UP")];					
				}
			} else {
				Weapon_Meta [i].B_btn.SetActive (true);
				Weapon_Meta [i].UP_btn.SetActive (false);
			}
			
			if (PlayerPrefs.GetString (Weapon_Meta [i].Weapon + "_Equipped") == "true") {
				Weapon_Meta [i].Equip_btn.SetActive (false);
				Weapon_Meta [i].Equipped_btn.SetActive (true);
				// StartButton is only ever switched on here, never off.
				StartButton.SetActive (true);
			} else if (PlayerPrefs.GetString (Weapon_Meta [i].Weapon) == "Bought") {
				Weapon_Meta [i].Equip_btn.SetActive (true);
				Weapon_Meta [i].Equipped_btn.SetActive (false);
			}
			
		}
	}

	/// <summary>
	/// Formats each gun's stored play time as minutes and seconds padded to two digits. For
	/// example, 125.4 rounds to 125, which is 2 minutes and 5 seconds, shown as "02:05".
	/// </summary>
	public void UpdateAllText(){

		foreach(GunStoreController.GunStats obj in GunStoreController.Instance.AllGunsStat){

			float time=Mathf.Round(GunStoreController.Instance.GetGunTime(obj.GunName));

			float Minutes=Mathf.Floor(time/60f);
			float Seconds=time%60f;

			string TimeTemp=string.Empty;
			if(Mathf.Round(Minutes)>=0 && Mathf.Round(Minutes)<10f){
				TimeTemp="0"+Mathf.Round(Minutes);
			}
			else{
				// Minutes of 10 or more are shown unpadded, as in "12:30".
				TimeTemp=Mathf.Round(Minutes)+"";
			}
				
			if(Mathf.Round(Seconds)>=0 && Mathf.Round(Seconds)<10f){
				TimeTemp+=(":0"+Mathf.Round(Seconds));
			}
			else{
				TimeTemp+=(":"+Mathf.Round(Seconds));
			}
				
			UpdateAllText(obj.GunName,TimeTemp);

		}



		UpdateGrenadeText (GunStoreController.Instance.GetGrenadeCount ());

	}

	/// <summary>
	/// Routes the text to the label for Shotgun, M4, MP5 or AK47; other names are ignored.
	/// </summary>
	public void UpdateAllText(string GunName,string time){

		switch(GunName){
		case "Shotgun":
			UpdateShoGunText(time);
			break;

		case "M4":
			UpdateM4Text(time);
			break;

		case "MP5":
			UpdateMP5Text(time);
			break;

		case "AK47":
			UpdateAK47Text(time);
			break;
		}

	}


	/// <summary>
	/// A grenade purchase adds the pack size GrenadeCount to the stored count. Any other name buys
	/// TotalBuyTime seconds of play time for the matching gun at CashToBuyTime. SelectedItemName is
	/// saved first because OpenPurchaseTime shows it.
	/// </summary>
	public void AddGunTime(string GunOrGrenade){

		SelectedItemName = GunOrGrenade;
		if(ref_ButtonClickActions != null){
		ref_ButtonClickActions.click();
		}
		if(GunOrGrenade.Equals("Grenade") ){
			if (GunStoreController.Instance.CashToBuyGrenade <= PlayerPrefs.GetInt ("total_cash")) {
				PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - GunStoreController.Instance.CashToBuyGrenade);
				
				// For example, 3 stored grenades plus a pack of 2 stores 5.
				PlayerPrefs.SetInt ("GrenadeCount", GunStoreController.Instance.GrenadeCount+GunStoreController.Instance.GetGrenadeCount());
				
				UpdateCashText ();
				UpdateAllText ();
				GrenadePurchasePopUp ();
			} else {
				OpenNotEnoughMoney();
			}
			
			
		}
		else{
			
			foreach(GunStoreController.GunStats obj in GunStoreController.Instance.AllGunsStat){
				if(obj.GunName.Equals(GunOrGrenade)){
					
					
					int Cash=obj.CashToBuyTime;
					
					if (Cash <= PlayerPrefs.GetInt ("total_cash")) {
						PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - Cash);
						
						PlayerPrefs.SetFloat (obj.GunName+"_Time", PlayerPrefs.GetFloat (obj.GunName+"_Time")+obj.TotalBuyTime);
						
						UpdateAllText ();
						UpdateCashText ();
						
						OpenPurchaseTime ();
						
						
					} else {
						OpenNotEnoughMoney();
					}
					
					
					
				}
			}
			
		}

	}

	/// <summary>
	/// Starts the game only if some weapon is equipped; otherwise it shows the empty-inventory
	/// message.
	/// </summary>
	public void PlayButtonPressed(){


		bool WeaponEquipped = false;
		
		
		for (int i = 0; i <= Weapon_Meta.Length - 1; i++) {
			
			if (PlayerPrefs.GetString (Weapon_Meta [i].Weapon + "_Equipped") == "true") {
				
				WeaponEquipped = true;
			}
		}
		
		if (WeaponEquipped) {

			//load scene 
			ref_ButtonClickActions.PlaGame();

		} else {
			BuyWeapon();			
		}



	}

	public void OpenSkinPanel(){
		if(ref_ButtonClickActions != null){
			ref_ButtonClickActions.click();
		}
		gameObject.SetActive (false);
		SkinPanel.SetActive (true);

	}

	public void DisableStore(){
		if(ref_ButtonClickActions != null){
			ref_ButtonClickActions.click();
		}
		gameObject.SetActive (false);

	}

	/// <summary>
	/// Finds GameController on demand; if none exists, the cash text is left as it is.
	/// </summary>
	public void UpdateCashText(){
		if (ref_GameController == null) {
			ref_GameController = FindObjectOfType<GameController>();
			if (ref_GameController != null) {
				ref_GameController.cashTxt.text = PlayerPrefs.GetInt ("total_cash").ToString ();
			}
			
		} else {
			ref_GameController.cashTxt.text = PlayerPrefs.GetInt ("total_cash").ToString ();
		}

	}


	public void UpdateShoGunText(string time){
		ShotGunText.text="REMAINING "+time;
	}

	public void UpdateMP5Text(string time){
		MP5Text.text="REMAINING "+time;
	}

	public void UpdateM4Text(string time){
		M4Text.text="REMAINING "+time;
	}

	public void UpdateAK47Text(string time){
		AK47Text.text="REMAINING "+time;
	}

	public void UpdateGrenadeText(int count){
		GrenadeText.text="Total grenade "+count;
	}

	[System.Serializable]
	public class Weapons_Meta{
		public string Weapon;
		public GameObject B_btn;
		public int W_Price;
		public GameObject UP_btn;
		public Text Upgrade_Text;
		public GameObject Equip_btn;
		
		
		public GameObject Equipped_btn;
		public int[] UP_Value;
		public float[] D_Val;
		public Image Damage, FireRate, Capacity;
		
		public float[] FR_Val;
		
		public float[] C_Val;
		
		
		
	}

	public void DisableThis(){
		if(ref_ButtonClickActions != null){
			ref_ButtonClickActions.click();
		}
		DisableAll ();
	}

	void DisableAll(){

		VideoNotAvaible.SetActive (false);
		NotEnoughMoney.SetActive (false);
		PurchaseTimeUp.SetActive (false);
		EarnedCash.SetActive (false);
	}

	/// <summary>
	/// Handles one rewarded video result by creating a dialog under the integration manager's
	/// canvas. Only a finished video adds cash, through GameController. A failed one also opens the
	/// video-not-available pop-up, and unknown results leave the dialog without text.
	/// </summary>
	void onRewardedVideo(string _result, string _reward, int _value)
	{
		// Unsubscribes first so one ad result is handled once.
		Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack -= onRewardedVideo;
		
		var go = Instantiate(Zalrotro.IntegrationManager.Instance.DialogBox);
		go.name = "MyPopup";
		// Passing false keeps the dialog's local layout relative to the canvas.
		go.transform.SetParent(Zalrotro.IntegrationManager.Instance.getCanvasTransform, false);
		switch(_result)
		{
		case "Finished":
			GameController.Instance.UpdateCash(250);
			go.GetComponent<Zalrotro.DialogBox>().setDialog("Get your reward", "You have completed the video, collect your reward of (Unity)", "Collect", "ok");
			break;
		case "Skipped":
			go.GetComponent<Zalrotro.DialogBox>().setDialog("Video Skipped", "You have skipped the video, try again (Unity) ", "OK", "ok");
			break;
			
		case "Failed":
			go.GetComponent<Zalrotro.DialogBox>().setDialog("Video Failed", "Check you internet connection (Unity)", "OK", "ok");
			OpenVideoNotAvaible();
			break;
		default: break;
		}
		
		
		
	}

	public void RewardVideoClicked(){
		if(ref_ButtonClickActions != null){
			ref_ButtonClickActions.click();
		}


		// When no rewarded video is ready, nothing else happens. The callback is subscribed before
		// the video is shown so that its result is caught.
		if (Zalrotro.IntegrationManager.Instance) {
			
			if(Zalrotro.IntegrationManager.Instance.hasUnityAds_RewardedVideo()){
				Zalrotro.IntegrationManager.Instance.OnRewardedVideoCallBack += onRewardedVideo;
				Zalrotro.IntegrationManager.Instance.ShowUnityAds_RewardedVideo("Cash_GunStore", 500);
				
				DisableThis();
			}

		}



	}


	//Pop Ups

	public void OpenVideoNotAvaible(){
		DisableAll ();
		VideoNotAvaible.SetActive (true);
	}

	public void OpenNotEnoughMoney(){
		DisableAll ();
		NotEnoughMoney.SetActive (true);
	}

	public void OpenPurchaseTime(){
		DisableAll ();
		ItemName.text = "WEAPON PLAY TIME ADDED ON "+SelectedItemName;
		PurchaseTimeUp.SetActive (true);
	}

	public void GrenadePurchasePopUp(){
		DisableAll ();
		ItemName.text = "2 Grenade have been added into your inventory!";
		PurchaseTimeUp.SetActive (true);
	}

	public void OpenPurchasePopUp(int i){
		DisableAll ();
		ItemName.text = Weapon_Meta[i].Weapon+" Purchased.";
		PurchaseTimeUp.SetActive (true);
	}

	public void OpenPurchasePopUp(string Msg){
		DisableAll ();
		ItemName.text = Msg+" skin Purchased.";
		PurchaseTimeUp.SetActive (true);
	}

	public void OpenUpgradePopUp(int i){
		DisableAll ();
		ItemName.text = Weapon_Meta[i].Weapon+" Upgraded.";
		PurchaseTimeUp.SetActive (true);
	}

	/// <summary>
	/// Unlike the other pop-ups, this one does not hide the others first.
	/// </summary>
	public void BuyWeapon(){
		
		ItemName.text = "Inventory should not be Empty!";
		PurchaseTimeUp.SetActive (true);
	}

	public void SkinTexturePopUp(string GunName,string msg){
		DisableAll ();
		ItemName.text = msg+GunName+" Successful";
		PurchaseTimeUp.SetActive (true);
	}

	/// <summary>
	/// Adds 500 cash and shows the earned-cash pop-up; GunStoreController.OpenRewardVideoCallBack
	/// calls it.
	/// </summary>
	public void OpenEarnedCash(){
		DisableAll ();
		PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") + 500);
		UpdateCashText ();
		EarnedCash.SetActive (true);
	}


}
