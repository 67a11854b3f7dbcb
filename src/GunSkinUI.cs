/*
 * Runs the gun skin panel: picking a gun updates its background sprite, check box highlight, name,
 * price label and Buy or Equip buttons, and the buttons buy, equip or reset the skin. Each gun's
 * skin state lives in PlayerPrefs under its name plus "_Skin": "NON" means not owned, "ApplySkin"
 * means owned and applied, and "SetDefault" means owned with the default shown. Every action
 * method reads or writes that key for SelectedGunName. Prices come from GunStoreController's gun
 * list, cash from the "total_cash" key, and pop-ups go through GunStoreUICnotroller.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunSkinUI : MonoBehaviour {
	[HideInInspector]
	public string SelectedGunName=string.Empty;
	ButtonClickActions ref_ButtonClickActions;
	public GameObject PriceLable;
	public Text GunNameText,Price;
	public Image GunBg;
	public GameObject BuyButton,EquipButton;
	public Sprite[] DefaultSprite,PurchaseSprite;
	public Image[] checkBox;

	public GameObject StorePanel;
	public GunStoreUICnotroller ref_GunStoreUIController;
	void Awake(){

		ref_ButtonClickActions = FindObjectOfType<ButtonClickActions>();

	}

	void Start(){
		SetInitialReference ();
	}

	void SetInitialReference(){

		// Both action buttons start hidden until a gun is selected.
		BuyButton.SetActive (false);
		EquipButton.SetActive (false);
	}


	Color tempColor;
	/// <summary>
	/// Looks up the selected gun's skin price in the shared list. If total_cash covers it, the
	/// price is deducted, the skin is marked applied, the purchase pop-up shows and both buttons
	/// and the price label hide; otherwise the not-enough-money pop-up opens. For example, a price
	/// of 300 with 1000 cash leaves 700. With no matching gun nothing happens.
	/// </summary>
	public void SkinBuy(){
		ref_ButtonClickActions.click();
		foreach(GunStoreController.GunStats obj in GunStoreController.Instance.AllGunsStat){
			if(obj.GunName.Equals(SelectedGunName)){
				
				
				int Cash=obj.GunSkinPrice;
				
				if (Cash <= PlayerPrefs.GetInt ("total_cash")) {
					PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") - Cash);
					
					PlayerPrefs.SetString (obj.GunName+"_Skin","ApplySkin");

					ref_GunStoreUIController.OpenPurchasePopUp(obj.GunName);
					ChangeSpriteImage(SelectedGunName,"Buy");	
					BuyButton.SetActive(false);
					EquipButton.SetActive(false);
					PriceLable.SetActive(false);
					
					
				} else {
				
					ref_GunStoreUIController.OpenNotEnoughMoney();
				}
				
				
				
			}
		}
	}

	public void GunSelectionPressed(string GunName){
		ref_ButtonClickActions.click();
		UpdateGunSelectedReferences (GunName);




	}

	public void UpdateGunSelectedReferences(string GunName){
		// Re-selecting the current gun is ignored, so nothing is refreshed.
		if (!SelectedGunName.Equals (GunName)) {
			SelectedGunName = GunName;
			ChangeSpriteImage (GunName, "Buy");
			// Must run before EnableColorAlpha, which reuses tempColor as this loop leaves it.
			SetCheckBoxAplha();
			EnableColorAlpha(GunName);			
			UpdateGunNameWithPrice(GunName);
						
			// Any other stored value, such as a missing key, leaves both buttons as they were.
			if(PlayerPrefs.GetString(GunName+"_Skin").Equals("ApplySkin")){
				BuyButton.SetActive(false);
				EquipButton.SetActive(false);
				
			}
			else if(PlayerPrefs.GetString(GunName+"_Skin").Equals("NON")){
				EquipButton.SetActive(false);
				BuyButton.SetActive(true);
				
			}
			else if(PlayerPrefs.GetString(GunName+"_Skin").Equals("SetDefault")){
				
				EquipButton.SetActive(true);
				BuyButton.SetActive(false);
				
			}
		}



	}

	/// <summary>
	/// Sets the title and price text for the gun matching GunName, and shows the price label only
	/// while the skin is unowned ("NON").
	/// </summary>
	public void UpdateGunNameWithPrice(string GunName){
		foreach(	GunStoreController.GunStats obj in GunStoreController.Instance.AllGunsStat){
			if(obj.GunName.Equals(GunName)){
				GunNameText.text=GunName+" SKIN";
				if(PlayerPrefs.GetString(GunName+"_Skin").Equals("ApplySkin")){
					PriceLable.SetActive (false);					
				}
				else if(PlayerPrefs.GetString(GunName+"_Skin").Equals("NON")){
					PriceLable.SetActive(true);					
				}
				else{
					PriceLable.SetActive(false);					
				}
				Price.text="PRICE: "+obj.GunSkinPrice;
			}
		}
		

	}

	void EnableColorAlpha(string GunName){

		
		// Only the alpha is set here, so the colour channels are whatever SetCheckBoxAplha last
		// stored in tempColor. The check box order is Shotgun, MP5, M4, AK47, and other names
		// change nothing.
		tempColor.a= 1f;
		
		switch(GunName){
		case "Shotgun":
			checkBox[0].color=tempColor;
			break;
		case "MP5":
			checkBox[1].color=tempColor;
			break;
		case "M4":
			checkBox[2].color=tempColor;
			break;
		case "AK47":
			checkBox[3].color=tempColor;
			break;
		}

	}


	

	/// <summary>
	/// Dims every check box to half alpha and keeps each one's colour.
	/// </summary>
	void SetCheckBoxAplha(){
		
		foreach(Image obj in checkBox){
			tempColor=obj.color;		
			tempColor.a= 0.5f;		
			obj.color=tempColor;
		}
		
		
	}
	/// <summary>
	/// SkinType "Buy" picks from PurchaseSprite and any other value from DefaultSprite, both
	/// indexed Shotgun 0, MP5 1, M4 2, AK47 3. Unknown gun names leave the sprite unchanged.
	/// </summary>
	void ChangeSpriteImage(string GunName,string SkinType){
		print ("GunName"+GunName);
		if(SkinType.Equals("Buy")){
			
			switch(GunName){
			case "Shotgun":
				GunBg.sprite=PurchaseSprite[0];
				break;
			case "MP5":
				GunBg.sprite=PurchaseSprite[1];
				break;
			case "M4":
				GunBg.sprite=PurchaseSprite[2];
				break;
			case "AK47":
				GunBg.sprite=PurchaseSprite[3];
				break;
			}
		}

		else{
	
			switch(GunName){
			case "Shotgun":
				GunBg.sprite=DefaultSprite[0];
				break;
			case "MP5":
				GunBg.sprite=DefaultSprite[1];
				break;
			case "M4":
				GunBg.sprite=DefaultSprite[2];
				break;
			case "AK47":
				GunBg.sprite=DefaultSprite[3];
				break;
			}
		}
	}




	public void NextPressed(){
		ref_ButtonClickActions.click();
	}

	/// <summary>
	/// Marks the selected skin as applied without charging; the Equip button is only shown for
	/// owned skins in the SetDefault state.
	/// </summary>
	public void Equiped(){
		ref_ButtonClickActions.click();
		if (!SelectedGunName.Equals (string.Empty)) {
			PlayerPrefs.SetString(SelectedGunName+"_Skin","ApplySkin");
			ref_GunStoreUIController.SkinTexturePopUp(SelectedGunName,"Skin Applied on ");
			ChangeSpriteImage(SelectedGunName,"Buy");
			EquipButton.SetActive(false);
			BuyButton.SetActive(false);
		}
	}

	public void SetToDefault(){
		ref_ButtonClickActions.click();
		if (!SelectedGunName.Equals (string.Empty)) {
			
			// Only an applied skin is switched to SetDefault. For the other states the buttons are
			// just set to match, and the default sprite is shown in every case.
			if(PlayerPrefs.GetString(SelectedGunName+"_Skin").Equals("ApplySkin")){
				PlayerPrefs.SetString (SelectedGunName+"_Skin","SetDefault");
				ref_GunStoreUIController.SkinTexturePopUp(SelectedGunName,"Default Skin Set on ");
				BuyButton.SetActive(false);
				EquipButton.SetActive(true);
			}
			else if(PlayerPrefs.GetString(SelectedGunName+"_Skin").Equals("NON")){
				
				EquipButton.SetActive(false);
				BuyButton.SetActive(true);
				
			}
			else if(PlayerPrefs.GetString(SelectedGunName+"_Skin").Equals("SetDefault")){
				EquipButton.SetActive(true);
				BuyButton.SetActive(false);
				
				
			}			
			ChangeSpriteImage(SelectedGunName,"default");
			UpdateGunNameWithPrice(SelectedGunName);
		}

	}

	/// <summary>
	/// Hides the skin panel and brings the store panel back.
	/// </summary>
	public void DisableThis(){
		ref_ButtonClickActions.click();
		this.gameObject.SetActive (false);
		StorePanel.SetActive (true);
	}


}
