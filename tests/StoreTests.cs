/*
 * Exercises the gun store, the skin page and the shared shop data through button presses. Prices
 * are checked by the cash left in PlayerPrefs, and results by the labels and buttons the store
 * shows. OpenStore sets total_cash before opening the store, so every purchase starts from a known
 * amount. Per-weapon keys such as Shotgun, Shotgun_UP, Shotgun_Equipped, Shotgun_Time and
 * Shotgun_Skin are read straight from prefs. A failed purchase must show the NotEnoughMoney panel
 * and leave both cash and prefs unchanged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Play {
	/// <summary>
	/// Sets cash first, then opens the store, and returns its controller so labels and weapon slots
	/// can be inspected.
	/// </summary>
	GunStoreUICnotroller OpenStore (int cash) {
		PlayerPrefs.SetInt ("total_cash", cash);
		Press ("Buttons actionOfButton GunStore");
		return Get<GunStoreUICnotroller> ("GunStore");
	}

	[Fact]
	public void BuyAWeaponOnlyWithEnoughCash () {
		// With 600 cash, buying slot 0, the Shotgun, leaves 100 and swaps its Buy button for
		// Equip.
		GunStoreUICnotroller store = OpenStore (600);
		Press ("GunStore Buy_Weapon 0");
		Assert.Equal ("Bought", PlayerPrefs.GetString ("Shotgun"));
		Assert.Equal (100, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal ("Shotgun Purchased.", store.ItemName.text);
		Assert.False (store.Weapon_Meta [0].B_btn.activeSelf);
		Assert.True (store.Weapon_Meta [0].Equip_btn.activeSelf);
		Assert.Equal ("100", Get<Text> ("Cash").text);

		// Slot 1, the MP5, costs more than the 100 left, so the buy must fail without storing
		// anything or charging.
		Press ("GunStore Buy_Weapon 1");
		Assert.True (Shown ("NotEnoughMoney"));
		Assert.Equal ("", PlayerPrefs.GetString ("MP5"));
		Assert.Equal (100, PlayerPrefs.GetInt ("total_cash"));
	}

	[Fact]
	public void UpgradeFillsTheBarsUntilTheLastLevel () {
		// From 2000, buying the shotgun leaves 1500 and the first upgrade costs 200, reaching
		// 1300. The label then offers the next upgrade at 400, and the second and third upgrades
		// together cost 1200, ending at 100.
		GunStoreUICnotroller.Weapons_Meta shotgun = OpenStore (2000).Weapon_Meta [0];
		Press ("GunStore Buy_Weapon 0");
		Press ("GunStore Upgrade_Weapon 0");
		Assert.Equal (1, PlayerPrefs.GetInt ("Shotgun_UP"));
		Assert.Equal (1300, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal ("Shotgun Upgraded.", Get<Text> ("ItemName").text);
		// After one upgrade the damage, fire rate and capacity bars read 0.6, 0.5 and 0.6.
		Assert.Equal (new [] { 0.6f, 0.5f, 0.6f }, new [] { shotgun.Damage.fillAmount, shotgun.FireRate.fillAmount, shotgun.Capacity.fillAmount });
		Assert.Equal ("UPGRADE 400 $", shotgun.Upgrade_Text.text);
		Press ("GunStore Upgrade_Weapon 0");
		// The upgrade button stays shown after the second upgrade; only the third, last level
		// fills damage and hides it.
		Assert.True (shotgun.UP_btn.activeSelf);
		Press ("GunStore Upgrade_Weapon 0");
		Assert.Equal (100, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal (1f, shotgun.Damage.fillAmount);
		Assert.False (shotgun.UP_btn.activeSelf);
	}

	[Fact]
	public void EquipLeavesOneWeaponEquipped () {
		// 1500 cash pays for slots 0 and 1. Equipping 0 after 1 must unequip 1, leaving one
		// equipped weapon and the start button shown.
		GunStoreUICnotroller store = OpenStore (1500);
		Press ("GunStore Buy_Weapon 0");
		Press ("GunStore Buy_Weapon 1");
		Press ("GunStore Equip_Weapon 1");
		Press ("GunStore Equip_Weapon 0");
		Assert.Equal ("true", PlayerPrefs.GetString ("Shotgun_Equipped"));
		Assert.Equal ("false", PlayerPrefs.GetString ("MP5_Equipped"));
		Assert.True (store.Weapon_Meta [0].Equipped_btn.activeSelf && !store.Weapon_Meta [0].Equip_btn.activeSelf);
		Assert.True (store.Weapon_Meta [1].Equip_btn.activeSelf && !store.Weapon_Meta [1].Equipped_btn.activeSelf);
		Assert.True (store.StartButton.activeSelf);
	}

	[Fact]
	public void BuyPlayTimeAndGrenades () {
		// With 400 cash, shotgun time adds 300 seconds, shown as REMAINING 05:00, and two grenade
		// buys reach 4. These three buys spend all 400, so the MP5 time purchase fails and adds
		// nothing.
		GunStoreUICnotroller store = OpenStore (400);
		Press ("GunStore AddGunTime Shotgun");
		Assert.Equal (300f, PlayerPrefs.GetFloat ("Shotgun_Time"));
		Assert.Equal ("REMAINING 05:00", store.ShotGunText.text);
		Press ("GunStore AddGunTime Grenade");
		Press ("GunStore AddGunTime Grenade");
		Assert.Equal (4, PlayerPrefs.GetInt ("GrenadeCount"));
		Assert.Equal ("Total grenade 4", store.GrenadeText.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("total_cash"));
		Press ("GunStore AddGunTime MP5");
		Assert.True (Shown ("NotEnoughMoney"));
		Assert.Equal (0f, PlayerPrefs.GetFloat ("MP5_Time"));
	}

	[Fact]
	public void PlayFromTheStoreNeedsAnEquippedWeapon () {
		OpenStore (500);
		Press ("GunStore PlayButtonPressed");
		// Playing with nothing equipped shows the inventory warning; after buying and equipping,
		// Play starts the hunt.
		Assert.Equal ("Inventory should not be Empty!", Get<Text> ("ItemName").text);
		Press ("GunStore Buy_Weapon 0");
		Press ("GunStore Equip_Weapon 0");
		Press ("GunStore PlayButtonPressed");
		Assert.True (Shown ("Player"));
	}

	[Fact]
	public void CashForAVideoByItsResult () {
		// Each row pairs a video result with the popup title it must produce; only Finished pays
		// 250, and only Failed also shows VideoNotAvailable.
		string[][] results = { new [] { "Finished", "Get your reward" }, new [] { "Skipped", "Video Skipped" }, new [] { "Failed", "Video Failed" } };
		OpenStore (0);
		// With no video available the press is only required not to report an error.
		Zalrotro.IntegrationManager.Instance.hasVideo = false;
		Press ("GunStore RewardVideoClicked");
		Zalrotro.IntegrationManager.Instance.hasVideo = true;
		foreach (string[] r in results) {
			// The store is reopened with cash at 0 for every result, so each payout is measured on
			// its own.
			OpenStore (0);
			Zalrotro.IntegrationManager.Instance.videoResult = r [0];
			Press ("GunStore RewardVideoClicked");
			Assert.Equal (r [1], Get<Zalrotro.DialogBox> ("MyPopup").title.text);
			Assert.Equal (r [0] == "Finished" ? 250 : 0, PlayerPrefs.GetInt ("total_cash"));
			Assert.Equal (r [0] == "Failed", Shown ("VideoNotAvailable"));
			Press ("MyPopup ButtonPressed");
		}
	}

	[Fact]
	public void StorePanels () {
		OpenStore (0);
		Press ("GunStore Buy_Weapon 0");
		// DisableThis closes the NotEnoughMoney panel raised by buying with no cash.
		Press ("GunStore DisableThis");
		Assert.False (Shown ("NotEnoughMoney"));
		Press ("GunStore OpenSkinPanel");
		Assert.True (Shown ("SkinPage"));
		Assert.False (Shown ("GunStore"));
		Press ("SkinPage DisableThis");
		Press ("GunStore DisableStore");
		Assert.False (Shown ("GunStore"));
	}

	[Fact]
	public void ShopDataIsSeededOnceAndKeptInOneCopy () {
		Assert.Equal ("NON", PlayerPrefs.GetString ("AK47_Skin"));
		PlayerPrefs.SetFloat ("AK47_Time", 60f);
		// Reloading level 1 and booting again must keep the saved AK47 time, so seeding does not
		// overwrite existing values, and must leave a single GunStoreController.
		Application.LoadLevel (1);
		Program.Boot ();
		Assert.Equal (60f, PlayerPrefs.GetFloat ("AK47_Time"));
		Assert.Single (Engine.objects, g => g.GetComponent<GunStoreController> () != null);

		// Consuming with no grenades keeps the count at 0; with 2 it drops to 1.
		Press ("GunStoreController ConsumeGrenade");
		Assert.Equal (0, PlayerPrefs.GetInt ("GrenadeCount"));
		PlayerPrefs.SetInt ("GrenadeCount", 2);
		Press ("GunStoreController ConsumeGrenade");
		Assert.Equal (1, PlayerPrefs.GetInt ("GrenadeCount"));
		// The MP5 skin costs 800 and Bow gives 0.
		Assert.Equal (800, GunStoreController.Instance.GetSkinPrice ("MP5"));
		Assert.Equal (0, GunStoreController.Instance.GetSkinPrice ("Bow"));
		OpenStore (0);
		// The reward callback pays 500 and shows EarnedCash.
		Press ("GunStoreController OpenRewardVideoCallBack");
		Assert.Equal (500, PlayerPrefs.GetInt ("total_cash"));
		Assert.True (Shown ("EarnedCash"));
	}

	[Fact]
	public void GunSkinsAreBoughtAppliedAndSetToDefault () {
		// With 1000 cash, the shotgun skin at 400 leaves 600, and the MP5 skin then costs more
		// than that and must fail, leaving MP5_Skin at NON.
		PlayerPrefs.SetInt ("total_cash", 1000);
		Press ("Buttons actionOfButton SkinPage");
		GunSkinUI skins = Get<GunSkinUI> ("SkinPage");
		Press ("SkinPage GunSelectionPressed Shotgun");
		Assert.Equal ("Shotgun SKIN", skins.GunNameText.text);
		Assert.Equal ("PRICE: 400", skins.Price.text);
		Assert.True (skins.BuyButton.activeSelf && !skins.EquipButton.activeSelf);
		Press ("SkinPage SkinBuy");
		Assert.Equal ("ApplySkin", PlayerPrefs.GetString ("Shotgun_Skin"));
		Assert.Equal (600, PlayerPrefs.GetInt ("total_cash"));
		Assert.Equal ("Shotgun skin Purchased.", Get<Text> ("ItemName").text);
		// A bought skin is applied at once, so neither Buy nor Equip shows; SetToDefault brings
		// back Equip, and Equiped reapplies the skin.
		Assert.False (skins.BuyButton.activeSelf || skins.EquipButton.activeSelf);

		Press ("SkinPage SetToDefault");
		Assert.Equal ("SetDefault", PlayerPrefs.GetString ("Shotgun_Skin"));
		Assert.Equal ("Default Skin Set on Shotgun Successful", Get<Text> ("ItemName").text);
		Assert.True (skins.EquipButton.activeSelf);
		Press ("SkinPage Equiped");
		Assert.Equal ("ApplySkin", PlayerPrefs.GetString ("Shotgun_Skin"));
		Assert.Equal ("Skin Applied on Shotgun Successful", Get<Text> ("ItemName").text);
		Assert.Equal (skins.PurchaseSprite [0], skins.GunBg.sprite);

		Press ("SkinPage GunSelectionPressed MP5");
		Press ("SkinPage SkinBuy");
		Assert.True (Shown ("NotEnoughMoney"));
		Assert.Equal ("NON", PlayerPrefs.GetString ("MP5_Skin"));
		// Closing the skin page returns to the gun store.
		Press ("SkinPage DisableThis");
		Assert.True (Shown ("GunStore"));
	}
}
