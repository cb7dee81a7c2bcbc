/*
 * Pins down the numeric and ordering rules of the menu, billing and game scenes. It covers spin
 * segment rewards, the spin countdown, level-set prices, marker placement, objective bars, tip
 * rotation, pack gating, popup layouts, what a reset keeps, back-key order, purchases and
 * restores. In the game scene it covers coins, ads, review prompts, the timer table and battery
 * states. Most tests loop over a table of inputs and expected values and run the same handler for
 * each row.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuRuleTests
{
	static Menu Menu { get { return Play.Get<Menu>(); } }

	[Fact]
	public void SpinWheelSegmentsGiveTheirRewards()
	{
		Play.Start("menu");
		SpinsManager spins = SpinsManager.Instance;
		spins.OnSpinMainmenuClick();
		Play.Wait(1.5f);
		RectTransform wheel = spins.m_wheel_GO.GetComponent<RectTransform>();
		// Twenty spins cover the measuring spin plus the twelve below, each of which uses up one
		// spin.
		Play.Progress.SetSpinsLeft(20);
		UnityEngine.Random.InitState(99);
		spins.OnClickSpinBtn();
		Play.Wait(7f);
		// The first spin with seed 99 measures how far the wheel turns; every later spin is
		// reseeded with 99, so it is expected to repeat that turn.
		float turned = wheel.eulerAngles.z;
		// segment -> hints, charger, spins, glow colour
		var table = new (int hints, int charger, int spins, string color)[] { (0, 0, 1, "blue"), (1, 0, 0, "blue"), (0, 1, 0, "green"),
			(0, 0, 0, "blue"), (0, 1, 0, "red"), (0, 0, 1, "green"), (0, 0, 0, "yellow"), (0, 1, 0, "red"), (1, 0, 0, "yellow"),
			(0, 0, 0, "blue"), (0, 0, 2, "green"), (0, 0, 0, "violet") };
		for (int segment = 1; segment <= 12; segment++)
		{
			int hints = Play.Progress.GetHintsLeft(), charger = Play.Progress.GetBatteryCharger(), spinsLeft = Play.Progress.GetSpinsLeft();
			// Twelve segments of 30 degrees: subtracting the measured turn and an extra 15 degrees
			// places the stop in the middle of the wanted segment; for segment 1 the start angle
			// is 345 - turned.
			wheel.eulerAngles = new Vector3(0f, 0f, 360f - (segment - 1) * 30f - 15f - turned);
			UnityEngine.Random.InitState(99);
			spins.OnClickSpinBtn();
			Play.Wait(7f);
			Assert.Equal(table[segment - 1].hints, Play.Progress.GetHintsLeft() - hints);
			Assert.Equal(table[segment - 1].charger, Play.Progress.GetBatteryCharger() - charger);
			// Each spin costs one spin, and the segment's own spin reward is added back.
			Assert.Equal(spinsLeft - 1 + table[segment - 1].spins, Play.Progress.GetSpinsLeft());
			Assert.Equal(table[segment - 1].color, spins.m_animGlowDots.triggers.Last());
		}
	}

	[Fact]
	public void SpinCountdownShowsTheWaitAndASpinComesBackAfterHalfAnHour()
	{
		Play.Start("menu");
		SpinsManager spins = SpinsManager.Instance;
		spins.OnSpinMainmenuClick();
		Play.Wait(1.5f);
		// With no spins left the countdown shows a wait of just under half an hour; StartsWith
		// leaves the final seconds digit free, and the exclamation mark stays hidden.
		Play.Progress.SetSpinsLeft(0);
		Play.Wait(0.1f);
		Assert.True(spins.m_textTImeLeft.gameObject.activeSelf);
		Assert.StartsWith("Time to next spin\n00 : 29: 5", spins.m_textTImeLeft.text);
		Assert.False(spins.m_exclaim_GO.activeSelf);

		// Storing the last spin time 31 minutes in the past, in DateTime.ToBinary form, then
		// reloading, is expected to give one spin back, show the mark and schedule a ready
		// reminder more than 23 hours ahead.
		PlayerPrefs.SetString(GameProgress.KEY_DATE_TIME, DateTime.Now.AddMinutes(-31).ToBinary().ToString());
		Play.Reload();
		Play.Wait(0.1f);
		Assert.Equal(1, Play.Progress.GetSpinsLeft());
		Assert.True(SpinsManager.Instance.m_exclaim_GO.activeSelf);
		Assert.Contains(EtceteraAndroid.Pending.Values, p => p.Key == "Your Spin is Ready!!" && p.Value > DateTime.Now.AddHours(23));
	}

	[Fact]
	public void LevelSetsCostTheirCoinsAndOpenTheirButton()
	{
		Play.Start("menu");
		int[] costs = { 1000, 2100, 3500, 5000, 5500, 6200, 6800 };
		// Each row is a location index and a button name; the unlocked level is (location - 1) *
		// 15 + button, so set 3 gives 15 + 8 = 23.
		int[,] buttons = { { 1, 8 }, { 2, 1 }, { 2, 8 }, { 3, 1 }, { 3, 9 }, { 4, 1 }, { 4, 9 } };
		int[] unlocked = { 8, 16, 23, 31, 39, 46, 54 };
		for (int set = 1; set <= 7; set++)
		{
			Play.Progress.SetPreviousLevelToSet(set, 1);
			// Adding exactly the set's price means the balance returns to 500 after paying, which
			// the loop checks every time.
			Play.Progress.AddTotalCoinsCollectedBy(costs[set - 1]);
			Button button = Menu.m_levelContent_GO[buttons[set - 1, 0] - 1].transform.Find(buttons[set - 1, 1].ToString()).GetComponent<Button>();
			button.interactable = false;
			Menu.OnClickLevelSet(set);
			Play.Wait(0.5f);
			Assert.Equal("Would you like to unlock levels with " + costs[set - 1] + " coins ?", PopupWindow.Instance.m_text.text);
			PopupWindow.Instance.OnClickYes();
			Play.Wait(1f);
			Assert.Equal(500, Play.Progress.GetTotalCoinsCollected());
			Assert.True(button.interactable);
			Assert.Equal(unlocked[set - 1], PlayerPrefs.GetInt("levels_unlocked"));
		}
		// Set 3 is already bought, so clicking it again opens no popup.
		Menu.OnClickLevelSet(3);
		Play.Wait(0.5f);
		Assert.False(PopupWindow.Instance.m_isVisible);
	}

	[Fact]
	public void LevelMarkerAndUnlockEffectFindTheButtonOfTheLevel()
	{
		Play.Start("menu");
		foreach ((int level, string button) in new[] { (34, "levels_location_3/content_location_3/4"), (45, "levels_location_3/content_location_3/15"),
			(16, "levels_location_2/content_location_2/1"), (-2, "levels_location_1/content_location_1/b_1") })
		{
			Play.Progress.SetLevelPlaying(level);
			GameProgress.bFromGame = true;
			// The location is computed as in Play.StartGame, and any non-positive level uses
			// location 1; level 34 gives (33 / 15) + 1 = 3 and button 34 - 30 = 4.
			GameProgress.m_currentLocation = level > 0 ? (level - 1) / 15 + 1 : 1;
			Play.Reload();
			Assert.Same(Menu.m_levelSelection.transform.Find(button), Menu.m_levelMarker.transform.parent);
			Assert.Equal(220f, Menu.m_levelMarker.GetComponent<RectTransform>().anchoredPosition.y);
		}
		Play.Progress.SetLevelPlaying(-1);
		GameProgress.bFromGame = true;
		GameProgress.m_currentLocation = 2;
		// Coming back from tutorial level -1 with a pending new-level flag puts the marker on A1,
		// clears the flag within a second and plays the effect on location 2 button 15 (level 30).
		Play.Progress.SetNewLevelUnlocked(1);
		Play.Progress.SetLevelsUnlocked(30);
		Play.Reload();
		Assert.Same(Menu.m_level_A1_GO.transform, Menu.m_levelMarker.transform.parent);
		Play.Wait(1f);
		Assert.Equal(0, Play.Progress.GetNewLevelUnlocked());
		Assert.Equal("LevelUnlockFx(Clone)", Menu.m_levelContent_GO[1].transform.Find("15").GetChild(3).name);
	}

	[Fact]
	public void ObjectiveProgressFillsItsBarAndRewards()
	{
		Play.Start("menu");
		Menu.OnLocationClick(1);
		Play.Wait(1f);
		for (int objective = 1; objective <= 3; objective++)
			Play.Progress.SetLevelProgressObjective(2, objective, objective - 1 + (objective == 3 ? 1 : 0));
		Menu.OnLevelClicked(2);
		GameObject[] panels = { Menu.m_objectiveGeneral, Menu.m_objectiveColored, Menu.m_objectiveTimer };
		Assert.Equal(0f, panels[0].transform.Find("progress_bar/filler").GetComponent<Image>().fillAmount);
		Assert.False(panels[0].transform.Find("reward_1/reward_1_filled").gameObject.activeSelf);
		Assert.Equal(0.33333f, panels[1].transform.Find("progress_bar/filler").GetComponent<Image>().fillAmount, 4);
		Assert.True(panels[1].transform.Find("reward_1/reward_1_filled").gameObject.activeSelf);
		Assert.False(panels[1].transform.Find("reward_2/reward_2_1_filled").gameObject.activeSelf);
		Assert.Equal(1f, panels[2].transform.Find("progress_bar/filler").GetComponent<Image>().fillAmount, 4);
		Assert.True(panels[2].transform.Find("reward_3/reward_3_3_filled").gameObject.activeSelf);
	}

	[Fact]
	public void TipsRotateAndWrapEightBackToOne()
	{
		Play.Start("menu");
		Tips tips = Play.Get<Tips>();
		// Tip 8 returns the spin-charge tip and wraps the stored number to 1; GetTip(3) returns a
		// fixed tip without moving it, and tip 0 gives a single space and resets it to 1.
		Play.Progress.SetTipNumber(8);
		Assert.Equal(LocalisationManager.Instance.m_strTipSpinCharge, tips.GetTip());
		Assert.Equal(1, Play.Progress.GetTipNumber());
		Assert.Equal(LocalisationManager.Instance.m_strTipHintSolve, tips.GetTip(3));
		Assert.Equal(1, Play.Progress.GetTipNumber());
		Play.Progress.SetTipNumber(0);
		Assert.Equal(" ", tips.GetTip());
		Assert.Equal(1, Play.Progress.GetTipNumber());
	}

	[Fact]
	public void PacksAreGatedByLevelsExceptTheFreeOnes()
	{
		Play.Start("menu");
		StoreScreen store = Play.Get<StoreScreen>();
		// Neck pack 6 is refused on a fresh start and opens the more-levels popup, while hair 7
		// and eye 10 apply without any levels unlocked.
		store.OnClickNeckPack(6);
		Play.Wait(0.5f);
		Assert.Equal(0, Play.Progress.GetMaleNeck());
		Assert.Equal(LocalisationManager.Instance.m_strPopupMoreLevels, PopupWindow.Instance.m_text.text);
		PopupWindow.Instance.OnClickNo();
		Play.Wait(0.6f);
		store.OnClickHairPack(7);
		store.OnClickEyePack(10);
		// After 56 levels are unlocked the same neck pack applies without a popup.
		Play.Progress.SetLevelsUnlocked(56);
		store.OnClickNeckPack(6);
		Play.Wait(0.5f);
		Assert.Equal(7, Play.Progress.GetFemaleHair());
		Assert.Equal(10, Play.Progress.GetMaleEye());
		Assert.Equal(6, Play.Progress.GetMaleNeck());
		Assert.False(PopupWindow.Instance.m_isVisible);
		Assert.Equal("Charges/Blue/Neck/6", store.m_blueNeck.sprite.name);
	}

	[Fact]
	public void PopupsShowTheirTextAndNoOnlyWhereAsked()
	{
		Play.Start("menu");
		LocalisationManager l = LocalisationManager.Instance;
		string[] texts = { l.m_strPopupTutComplete, l.m_strPopupNewLocation, l.m_strPopupFinishLevels, l.m_strPopupMoreLevels,
			"Would you like to unlock levels with 0 coins ?", l.m_strPopupPhotoAchieve, "", l.m_strPopupQuitGame, "No network connection",
			"100 coins added !", "Thank you for the purchase!", "Billing not supported. Please try later.",
			"Oops..could not fetch item list. Please try later.", l.m_strPopupSpinsCollected };
		PopupWindow popup = PopupWindow.Instance;
		for (int id = 1; id <= 14; id++)
		{
			popup.StartCoroutine(popup.ShowPopup(id));
			Play.Wait(0.5f);
			Assert.Equal(texts[id - 1], popup.m_text.text);
			// Only popups 5, 7 and 8 show No, and every one shows Yes; OnClickNo is called
			// directly, so it closes even the popups whose No is hidden.
			Assert.Equal(id == 5 || id == 7 || id == 8, popup.m_no_GO.activeSelf);
			Assert.True(popup.m_yes_GO.activeSelf);
			popup.OnClickNo();
			Play.Wait(0.6f);
			Assert.False(popup.m_popup_GO.activeSelf);
		}
	}

	[Fact]
	public void ResetKeepsPurchasesReviewChoiceLanguageAndReminders()
	{
		Play.Start("menu");
		GameProgress progress = Play.Progress;
		progress.SetIAPNoAds(1);
		progress.SetIAPStarterpack(1);
		progress.SetReviewLater(3);
		progress.SetLanguage(4);
		progress.SetGPGUserCancel(1);
		progress.AddTotalCoinsCollectedBy(9000);
		progress.SetLevelProgressObjective(7, 2, 3);
		int reminder = PlayerPrefs.GetInt("notif_id_missing_charge");
		progress.SetNotificationSpinTimer(21);
		progress.SetNotificationSpinDaily(22);
		// Reset keeps the purchases, the review choice, the language, the GPG cancel flag and the
		// notification ids, but brings coins back to 500, clears objective progress and sets
		// run_count to 1.
		progress.ResetGame();
		Assert.Equal(new[] { 1, 1, 3, 4, 1 }, new[] { progress.GetIAPNoAds(), progress.GetIAPStarterPack(), progress.GetReviewLater(), progress.GetLanguage(), progress.GetGPGUserCancel() });
		Assert.Equal(reminder, PlayerPrefs.GetInt("notif_id_missing_charge"));
		Assert.Equal(new[] { 21, 22 }, new[] { progress.GetNotificationSpinTimer(), progress.GetNotificationSpinDaily() });
		Assert.Equal(500, progress.GetTotalCoinsCollected());
		Assert.Equal(0, progress.GetLevelProgressObjective(7, 2));
		Assert.Equal(1, PlayerPrefs.GetInt("run_count"));
	}

	[Fact]
	public void BackKeyClosesTheTopOverlayFirst()
	{
		Play.Start("menu");
		MementoManager.Instance.OnClickMementoButton();
		Play.Wait(1f);
		Menu.OnClickStarterPack();
		PopupWindow.Instance.StartCoroutine(PopupWindow.Instance.ShowPopup(3));
		// Opened in order gallery, starter pack, popup: the first Escape closes the gallery and
		// leaves the popup open, the second closes the popup, and the third closes the starter
		// pack.
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(1f);
		Assert.False(MementoManager.Instance.m_isVisible);
		Assert.True(PopupWindow.Instance.m_isVisible);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.6f);
		Assert.False(PopupWindow.Instance.m_isVisible);
		Assert.True(Menu.m_starterPackPopup_GO.activeSelf);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.False(Menu.m_starterPackPopup_GO.activeSelf);

		SpinsManager.Instance.OnSpinMainmenuClick();
		Play.Wait(1.5f);
		SpinsManager.Instance.OnClickSpinBtn();
		// Escape is ignored while the wheel spins and closes it only after the spin ends.
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.True(SpinsManager.Instance.m_spinWheelShown);
		Play.Wait(7f);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(1f);
		Assert.False(SpinsManager.Instance.m_spinWheelShown);

		Menu.OnSettingsClick();
		Play.Wait(0.5f);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.Equal(Menu.PAGE_TYPE.MAIN, Menu.m_pageType);
		Assert.Equal("out", Menu.m_animSettings.triggers.Last());
	}
}

public class BillingRuleTests
{
	[Fact]
	public void PaidPurchasesAreGrantedAndOwnedOnesRestored()
	{
		Play.Start("menu");
		IAP iap = Play.Get<IAP>();
		// The paid starter pack adds 3 hints (3 to 6), 3 chargers (3 to 6) and 10 spins (1 to 11),
		// and hides its button.
		GoogleIAB.RecordPaid("starter_pack");
		iap.OnClickProduct(22);
		Assert.Equal(1, Play.Progress.GetIAPStarterPack());
		Assert.Equal(6, Play.Progress.GetHintsLeft());
		Assert.Equal(6, Play.Progress.GetBatteryCharger());
		Assert.Equal(11, Play.Progress.GetSpinsLeft());
		Assert.False(Play.Get<Menu>().m_btnStarterPack_GO.activeSelf);

		GoogleIAB.RecordPaid("hints_3");
		iap.OnClickProduct(1);
		Assert.Equal(9, Play.Progress.GetHintsLeft());
		// A paid hints pack is consumed after granting, so it is no longer owned and can be bought
		// again.
		Assert.False(GoogleIAB.IsOwned("hints_3"));
		GoogleIAB.RecordOwned("charge_10");
		// The owned charge_10 product adds 10 chargers, 6 to 16.
		iap.OnClickProduct(12);
		Assert.Equal(16, Play.Progress.GetBatteryCharger());

		GoogleIAB.RecordOwned("no_ads_10_spins");
		// Restore grants the owned no-ads product, no ads plus 10 spins (11 to 21); a second
		// restore must not add the spins again.
		Play.Get<Menu>().OnRestoreClickYes();
		Play.Wait(0.5f);
		Assert.Equal(1, Play.Progress.GetIAPNoAds());
		Assert.Equal(21, Play.Progress.GetSpinsLeft());
		Assert.True(Play.Get<StoreScreen>().m_txtAlreadyBoughtNoAds.gameObject.activeSelf);
		Play.Get<Menu>().OnRestoreClickYes();
		Play.Wait(0.5f);
		Assert.Equal(21, Play.Progress.GetSpinsLeft());

		Play.Reload();
		Assert.False(Play.Get<Menu>().m_btnStarterPack_GO.activeSelf);
	}
}

public class GameRuleTests
{
	static MenuIngame Hud { get { return Play.Get<MenuIngame>(); } }

	[Fact]
	public void CoinsPerStarFollowTheModeAndTheLastObjectiveWinsATrophy()
	{
		Play.StartGame(10, 2);
		Play.Progress.SetLevelProgressObjective(10, 2, 1);
		// Mode 2 with 1 star saved and a 3-star win is expected to pay 25 + 30 coins and bring
		// total stars to 2.
		Hud.ShowScoreboardWon(3);
		Play.Wait(6f);
		Assert.Equal(500 + 25 + 30, Play.Progress.GetTotalCoinsCollected());
		Assert.Equal(2, Play.Progress.GetTotalStarsCollected());

		Play.Progress.SetLevelProgressObjective(10, 1, 3);
		// With objective 1 already at 3, winning the last objective at 3 stars pays 25 + 30 + 50
		// and gives the first trophy.
		GameProgress.m_currentObjective = 3;
		Play.Reload();
		Hud.ShowScoreboardWon(3);
		Play.Wait(6f);
		Assert.Equal(555 + 25 + 30 + 50, Play.Progress.GetTotalCoinsCollected());
		Assert.Equal(1, Play.Progress.GetTotalTrophiesCollected());
		Assert.Equal("1", Hud.m_trophiesTotalHeader.text);
		Assert.Contains("move", Hud.m_trophy_anim.GetComponent<Animator>().triggers);

		Play.Reload();
		// Winning the same objective again with fewer stars pays nothing, so the total stays 660.
		Hud.ShowScoreboardWon(2);
		Play.Wait(6f);
		Assert.Equal(660, Play.Progress.GetTotalCoinsCollected());
		Assert.Equal("660", Hud.m_coinsTotalHeader.text);
	}

	[Fact]
	public void AnAdShowsOnEveryThirdScoreboardUntilAdsAreRemoved()
	{
		Play.StartGame(10, 1);
		int shown = Advertisement.Shown.Count;
		for (int win = 1; win <= 3; win++)
		{
			Play.Reload();
			Hud.ShowScoreboardWon(1);
			Play.Wait(3.5f);
		}
		// Three wins show one ad; after SetIAPNoAds three more wins show none, and the scoreboard
		// count reads 3.
		Assert.Equal(shown + 1, Advertisement.Shown.Count);
		Play.Progress.SetIAPNoAds(1);
		for (int win = 1; win <= 3; win++)
		{
			Play.Reload();
			Hud.ShowScoreboardWon(1);
			Play.Wait(3.5f);
		}
		Assert.Equal(shown + 1, Advertisement.Shown.Count);
		Assert.Equal(3, Play.Progress.GetScoreboardShowCount());
	}

	[Fact]
	public void ReviewIsAskedOnLevelFiveThenEveryThirdLevelInTheGeneralMode()
	{
		// Each row gives the level, mode, stored review-later value and whether the rate prompt
		// stays in the scene; only level 5 with value 0 and level 8 with value 1, both in mode 1,
		// keep it.
		foreach ((int level, int mode, int later, bool kept) in new[] { (4, 1, 0, false), (5, 1, 0, true), (6, 1, 0, false), (8, 1, 1, true), (8, 2, 0, false), (11, 1, 2, false) })
		{
			Play.StartGame(level, mode);
			Play.Progress.SetReviewLater(later);
			Play.Reload();
			Assert.Equal(kept, Hud.m_rateGame_GO != null);
		}
		Play.StartGame(8, 1);
		Hud.ShowScoreboardWon(1);
		Play.Wait(3f);
		// Rate Yes while offline shows the no-network panel; Yes while online stores 3 as the
		// review choice.
		Host.Online = false;
		Play.Wait(1.1f);
		Hud.OnClickRateYes();
		Assert.True(Hud.m_rateNoNetwork_GO.activeSelf);
		Host.Online = true;
		Play.Wait(1.1f);
		Hud.OnClickRateYes();
		Assert.Equal(3, Play.Progress.GetReviewLater());
	}

	[Fact]
	public void TimerLimitsPerLevel()
	{
		// The table is indexed by level number, so index 0 is unused and levels run from 1 to 90.
		Assert.Equal(91, TimerValues.timerForLevel.Length);
		int[] levels = { 1, 8, 16, 23, 31, 39, 46, 54, 60, 61, 90 };
		int[] limits = { 30, 45, 60, 75, 90, 105, 120, 150, 150, 60, 60 };
		Assert.Equal(limits, levels.Select(l => TimerValues.timerForLevel[l]));
	}

	[Fact]
	public void BatteriesThatStartDeadRechargeAndBalloonsNever()
	{
		Play.StartGame(9, 1);
		Battery dead = Scenes.BatteryPiece("Dead", 1, 0, Vector3.zero).GetComponent<Battery>();
		Battery balloon = Scenes.BatteryPiece("Balloon", 2, -1, Vector3.zero).GetComponent<Battery>();
		Battery plain = Scenes.BatteryPiece("Plain", 0, 3, Vector3.zero).GetComponent<Battery>();
		Play.Wait(0.1f);
		foreach (Battery b in new[] { dead, balloon, plain })
			b.SpawnBattery();
		Play.Wait(2f);
		// The dead battery plays its death trigger, UpdateVolts(-1) leaves it at 0, and charging
		// then gives it 6 volts and shows indicator "1".
		Assert.Equal("death", dead.GetComponentInChildren<Animator>().triggers.Last());
		dead.UpdateVolts(-1);
		Assert.Equal(0, dead.m_volts);
		Assert.True(dead.TryChargingBattery());
		Play.Wait(0.5f);
		Assert.Equal(6, dead.m_volts);
		Assert.True(dead.m_voltsGO.transform.Find("1").gameObject.activeSelf);
		// The balloon has no volts object and refuses charging, and the plain battery's material
		// gets no values set.
		Assert.True(balloon.m_voltsGO == null);
		Assert.False(balloon.TryChargingBattery());
		Assert.True(plain.GetComponent<SpriteRenderer>().material.values.Count == 0);
	}
}
