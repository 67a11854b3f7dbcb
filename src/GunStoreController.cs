/*
 * Keeps one persistent store configuration across scenes: the inspector list of guns with their
 * play time and skin prices, the grenade pack settings, and PlayerPrefs helpers for grenade count
 * and gun play time. Awake seeds any missing per-gun keys. GunSkinUI and GunStoreUICnotroller read
 * the list through Instance.
 */
using UnityEngine;

public class GunStoreController : MonoBehaviour {

	public  static GunStoreController _Instance = null;
	public static GunStoreController Instance { 

		// Finds the first instance in the scene on first access; Awake does not assign it.
		get{

			if(_Instance == null)
			{
				_Instance = FindObjectOfType<GunStoreController>();
			}

			return _Instance;
		}
	}

	[System.Serializable]
	public  class GunStats{

		public string GunName=string.Empty;
		public float TotalBuyTime;
		public int CashToBuyTime;
		public int GunSkinPrice;		
	}


	public GunStats[] AllGunsStat;

	public int GrenadeCount,CashToBuyGrenade;

	private static bool ObjCreated = false;

	public GunStoreUICnotroller ref_GunStoreUI;



// Use this for initialization
 void Awake(){
		// ObjCreated is static, so the first instance survives scene loads and later copies
		// destroy themselves.
		if (!ObjCreated) {

			DontDestroyOnLoad (gameObject);
			ObjCreated = true;
		} else {
			Destroy (this.gameObject);
		}

		SetInitailReferneces ();
	}
 

	void Start () {
		if (ref_GunStoreUI == null) {
			ref_GunStoreUI = FindObjectOfType<GunStoreUICnotroller> ();
		}

	}

	 void SetInitailReferneces(){

		foreach(GunStats obj in AllGunsStat){
			// A gun with no "_Time" key gets zero play time and an unowned skin ("NON"). Existing
			// values are kept.
			if(!PlayerPrefs.HasKey( obj.GunName+"_Time")){
				PlayerPrefs.SetFloat(obj.GunName+"_Time",0f);
				PlayerPrefs.SetString(obj.GunName+"_Skin","NON");
				
			}
		}

	
	}

	public void ConsumeGrenade(){

		int Count=GetGrenadeCount();
		Count--;
		// The count never goes below zero, so 1 becomes 0 and 0 stays 0.
		if(Count>0){
		PlayerPrefs.SetInt("GrenadeCount",Count);
		}
		else{
			PlayerPrefs.SetInt("GrenadeCount",0);
		}


	}

	public int GetGrenadeCount(){

		return PlayerPrefs.GetInt("GrenadeCount");

	}


	public float GetGunTime(string GunName){

		return PlayerPrefs.GetFloat(GunName+"_Time");
	}

	//gets the prce of the skins in gun store
	public int GetSkinPrice(string GunName){

		int price=0;	
		// Returns 0 when no gun matches; with duplicate names the last match wins.
		foreach(GunStats obj in AllGunsStat){
			if(obj.GunName.Equals(GunName)){
				price=obj.GunSkinPrice;
			}
		}
		return price;
	}

	public void OpenRewardVideoCallBack(){
		if (ref_GunStoreUI == null) {
			ref_GunStoreUI = FindObjectOfType<GunStoreUICnotroller> ();
		}
		ref_GunStoreUI.OpenEarnedCash ();
	}

		




}
