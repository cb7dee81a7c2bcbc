/*
 * Drives the menu scene end to end. Each test starts the app fresh and calls the same handlers the
 * buttons and keys reach. It advances frames with Play.Wait so transitions and coroutines finish,
 * then checks PlayerPrefs, the current page and scene objects. MenuTests calls Scenes.Start itself
 * with a temporary prefs file to compare a first run with a later one. MenuJobTests covers
 * navigation, the level map, objective choice, settings, customisation and level-set unlocking.
 * MenuOverlayTests covers the spin wheel, the gallery, popups, purchase pages and the back key.
 * All tests share PlayerPrefs and GameProgress statics, so they depend on parallel runs being
 * disabled.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Uses Scenes.Start with an explicit prefs path rather than Play.Start, so two starts of the app
/// inside one test can read and write the same file.
/// </summary>
public class MenuTests
{
	[Fact]
	public void FirstRunWritesFreshProgressAndALaterRunCountsRuns()
	{
		// GetTempFileName creates the file and the next line deletes it, leaving a unique path
		// with nothing behind it, so the first start finds no saved progress and takes the
		// first-run branch.
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.Delete(file);
		Scenes.Start("menu", file);
		// Expected first-run defaults are 500 coins, 3 hints, 3 chargers and 1 spin, with sound
		// and music on, language index 0 and no purchases.
		Assert.Equal(500, PlayerPrefs.GetInt("total_coins_collected"));
		Assert.Equal(3, PlayerPrefs.GetInt("hints_left"));
		Assert.Equal(3, PlayerPrefs.GetInt("battery_charger"));
		Assert.Equal(1, PlayerPrefs.GetInt("spins_left"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx_status"));
		Assert.Equal(1, PlayerPrefs.GetInt("music_status"));
		Assert.Equal(0, PlayerPrefs.GetInt("language"));
		Assert.Equal(0, PlayerPrefs.GetInt("iap_noads"));
		Assert.Equal(0, PlayerPrefs.GetInt("starter_pack"));
		// Handheld.Played records each video call as name and control mode; the first run expects
		// the intro with hidden controls, while a later run expects it to be skippable by input.
		Assert.Equal("video.mp4 Hidden", Handheld.Played.Last());
		// The reminder id is kept in prefs, which lets the next start find and cancel this exact
		// notification.
		int reminder = PlayerPrefs.GetInt("notif_id_missing_charge");
		Assert.Equal("Little charges are missing you!", EtceteraAndroid.Pending[reminder].Key);
		// Without this save the second start would read an empty file and count as a first run
		// again.
		PlayerPrefs.Save();

		// Second start on the same file: run_count becomes 2, the old reminder leaves Pending, and
		// a new one is scheduled under a new id stored in the same key.
		Scenes.Start("menu", file);
		Assert.Equal(2, PlayerPrefs.GetInt("run_count"));
		Assert.False(EtceteraAndroid.Pending.ContainsKey(reminder));
		Assert.True(EtceteraAndroid.Pending.ContainsKey(PlayerPrefs.GetInt("notif_id_missing_charge")));
		Assert.Equal("video.mp4 CancelOnInput", Handheld.Played.Last());
		System.IO.File.Delete(file);
	}
}

public class MenuJobTests
{
	/// <summary>
	/// Looked up on every access because each Start or Reload builds a new scene with a new Menu; a
	/// cached reference would point at the old one.
	/// </summary>
	static Menu Menu { get { return Play.Get<Menu>(); } }

	[Fact]
	public void LanguageFillsLabelsAtStartSwitchesAtOnceAndIsSavedOnClose()
	{
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.Delete(file);
		// The language is set and saved on one start, then the app starts again on the same file,
		// so the labels must come from the stored index at startup; index 1 is expected to give
		// the German texts and sprite path.
		Scenes.Start("menu", file);
		Play.Progress.SetLanguage(1);
		PlayerPrefs.Save();
		Scenes.Start("menu", file);
		System.IO.File.Delete(file);
		LocalisationManager texts = LocalisationManager.Instance;
		Assert.Equal("Einstellungen", texts.m_txtSettings.text);
		Assert.Equal("German/Menu/achievementsHeading", texts.m_ImgAchievements.sprite.name);

		Menu.OnSettingsClick();
		Play.Wait(0.5f);
		// Moving right from index 1 changes the labels to French at once, yet the pref still reads
		// 1 until settings close, and OnBackSettingsClick then writes 2.
		Menu.OnClickLangRight();
		// Only the first 10 characters are compared, the length of the expected word, so anything
		// the label adds after it is ignored.
		Assert.Equal("Paramètres", texts.m_txtSettings.text.Substring(0, 10));
		Assert.Equal("Langue", Menu.m_txtLanguage.text);
		Assert.Equal(1, PlayerPrefs.GetInt("language"));
		Menu.OnBackSettingsClick();
		Play.Wait(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("language"));
		Assert.Equal("French/Menu/achievementsHeading", texts.m_ImgAchievements.sprite.name);
	}

	[Fact]
	public void NavigatesFromStartToLevelsAndBackWithDotsTilesAndCharges()
	{
		Play.Start("menu");
		Menu.OnStartClick();
		// The waits cover page transitions; the page-type and position checks assume the
		// transition finished.
		Play.Wait(1.5f);
		Assert.Equal(Menu.PAGE_TYPE.LOCATION_SELECTION, Menu.m_pageType);
		Assert.Equal(Menu.m_redChargeScript.m_locationPos, Menu.m_redChargeScript.transform.localPosition);
		// Animator.triggers keeps every trigger set, so Contains shows that the location page was
		// animated in.
		Assert.Contains("in", Menu.m_animLocSelect.triggers);

		Menu.OnLocationClick(1);
		Play.Wait(1f);
		Assert.Equal(Menu.PAGE_TYPE.LEVEL_SELECTION, Menu.m_pageType);
		Assert.True(Menu.m_location1.activeInHierarchy);
		Assert.False(Menu.m_location2.activeInHierarchy);
		Assert.False(Menu.m_BG_GO.activeSelf);
		// Moving the scroll content and waiting a short span lets the menu react to the scroll;
		// the tile's offsetMax.y is then expected at 1202.5, compared to one decimal place.
		Menu.m_levelContent_GO[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		Play.Wait(0.1f);
		Assert.Equal(1202.5f, Menu.m_levelTIles_GO[0].GetComponent<RectTransform>().offsetMax.y, 1);

		Menu.OnBackClick();
		Play.Wait(1f);
		Assert.Equal(Menu.PAGE_TYPE.LOCATION_SELECTION, Menu.m_pageType);
		Assert.False(Menu.m_location1.activeInHierarchy);
		// Resetting the location scroll to zero is expected to activate dot 2 and clear dot 0.
		Menu.m_locContent_GO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		Play.Wait(0.1f);
		Assert.True(Menu.m_loc_dot[2].activeSelf);
		Assert.False(Menu.m_loc_dot[0].activeSelf);

		// Location 2 is locked on a fresh start, so the click opens the finish-levels popup
		// instead of a level page.
		Menu.OnLocationClick(2);
		Play.Wait(0.5f);
		Assert.True(PopupWindow.Instance.m_popup_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strPopupFinishLevels, PopupWindow.Instance.m_text.text);

		// Back from the location page returns to MAIN, shows the GPG main panel and moves the red
		// charge back to its main position.
		Menu.OnBackClick();
		Play.Wait(1.5f);
		Assert.Equal(Menu.PAGE_TYPE.MAIN, Menu.m_pageType);
		Assert.True(Menu.m_GPGMain_GO.activeSelf);
		Assert.Equal(Menu.m_redChargeScript.m_mainPos, Menu.m_redChargeScript.transform.localPosition);
	}

	[Fact]
	public void LevelMapShowsUnlockedLevelsWhiteThreadsAndTrophies()
	{
		Play.Start("menu");
		// Level 5 gets 3 on every objective, so it shows a trophy and hides its progress ticks;
		// level 6 gets only objective 2, so only progress_2_tick shows.
		for (int objective = 1; objective <= 3; objective++)
			Play.Progress.SetLevelProgressObjective(5, objective, 3);
		Play.Progress.SetLevelProgressObjective(6, 2, 3);
		Play.Progress.SetLocationsUnlocked(2);
		// Location n holds levels (n-1)*15+1 onward, so with 17 unlocked, button "2" of location 2
		// (level 17) is interactable and button "3" (level 18) is not.
		Play.Progress.SetLevelsUnlocked(17);
		// CheckUnlockAll applies the changed progress to the map without a reload.
		Play.Get<UnlockManager>().CheckUnlockAll();
		GameObject level5 = Menu.m_levelContent_GO[0].transform.Find("5").gameObject;
		GameObject level6 = Menu.m_levelContent_GO[0].transform.Find("6").gameObject;
		Assert.True(level5.transform.Find("trophy").gameObject.activeSelf);
		Assert.False(level5.transform.Find("progress").gameObject.activeSelf);
		Assert.True(level6.transform.Find("progress/progress_2_tick").gameObject.activeSelf);
		Assert.False(level6.transform.Find("progress/progress_1_tick").gameObject.activeSelf);
		Assert.True(Menu.m_levelContent_GO[1].transform.Find("2").GetComponent<Button>().interactable);
		Assert.False(Menu.m_levelContent_GO[1].transform.Find("3").GetComponent<Button>().interactable);
		Assert.Equal(Color.white, level5.transform.Find("thread").GetComponent<Image>().color);
		Assert.Equal(Color.white, Play.Get<UnlockManager>().m_threadImage_A1.color);
		Transform locations = Play.Get<UnlockManager>().m_locationSelection.transform;
		Assert.False(locations.Find("content/location_2/lock").gameObject.activeSelf);
		Assert.True(locations.Find("content/location_3/lock").gameObject.activeSelf);
	}

	[Fact]
	public void ChoosesAnObjectiveAndStartsTheLevel()
	{
		Play.Start("menu");
		Play.Progress.SetLocationsUnlocked(2);
		Play.Progress.SetLevelsUnlocked(18);
		Menu.OnLocationClick(2);
		Play.Wait(1f);
		// Progress is set after the location page is open, and the objective page reads it on the
		// click; level 18 is button 3 of location 2, because 18 - 15 = 3.
		Play.Progress.SetLevelProgress(18, 2);
		Menu.OnLevelClicked(3);
		Assert.Equal(Menu.PAGE_TYPE.OBJECTIVE_SELECTION, Menu.m_pageType);
		Assert.Equal("Level 18", Menu.m_txtLevelNum.text);
		Assert.True(Menu.m_objectiveSelection.activeSelf);
		// Progress 2 for level 18 is expected to open the coloured mode but not the timer mode.
		Assert.True(Menu.m_btnColored.GetComponent<Button>().interactable);
		Assert.False(Menu.m_btnTimer.GetComponent<Button>().interactable);
		// The handler is called directly, so the timer objective is chosen even though its button
		// is not interactable.
		Menu.OnObjectiveTimerClick();
		Assert.Equal(LocalisationManager.Instance.m_strObjective3, Menu.m_txtObjective.text);
		Menu.OnPlayGameClick();
		Play.Wait(1f);
		Assert.True(Menu.m_loading.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strTipUseSpinwheel, Menu.m_tipsTxt.text);
		Play.Wait(1.5f);
		Assert.Equal("game", Application.loadedLevelName);
		// The scene switch happens during the loading screen, and the level id, objective and
		// playing level are expected to carry over into the game scene.
		Assert.Equal("18_2", Game.m_strLevelToPlay);
		Assert.Equal(3, GameProgress.m_currentObjective);
		Assert.Equal(18, Play.Progress.GetLevelPlaying());
	}

	[Fact]
	public void TutorialButtonStartsTheTutorialLevelInHintsMode()
	{
		Play.Start("menu");
		// -1 is the tutorial button; it is expected to load "a_1" with hints mode on in Game,
		// while the m_startWithHints static stays false.
		Menu.OnLevelClicked(-1);
		Play.Wait(2.5f);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal("a_1", Game.m_strLevelToPlay);
		Assert.True(Play.Get<Game>().m_hintsMode);
		Assert.False(GameProgress.m_startWithHints);
	}

	[Fact]
	public void SettingsTurnSoundOffShowCreditsAndResetKeepsSoundSettings()
	{
		Play.Start("menu");
		Menu.OnSettingsClick();
		Play.Wait(0.5f);
		Assert.Equal(Menu.PAGE_TYPE.SETTINGS, Menu.m_pageType);
		// Both toggles start on after a fresh start, so one click each turns them off, shows the
		// red lines and disables both audio sources.
		Menu.OnAudioClick();
		Menu.OnMusicClick();
		Assert.Equal(0, PlayerPrefs.GetInt("sfx_status"));
		Assert.True(Menu.m_audioRedline.activeSelf);
		Assert.True(Menu.m_musicRedline.activeSelf);
		Assert.False(AudioManagerMenu.Instance.m_audioSource.gameObject.activeSelf);
		Assert.False(AudioManagerMenu.Instance.m_musicSource.gameObject.activeSelf);

		Menu.OnClickCredits();
		Play.Wait(0.5f);
		Assert.Equal(Menu.PAGE_TYPE.CREDITS, Menu.m_pageType);
		Assert.Equal("Credits", Menu.m_txtTitleSettings.text);
		Menu.OnBackSettingsClick();

		// Adding 700 coins makes the reset visible: coins return to 500, while the sound settings
		// turned off above stay 0.
		Play.Progress.AddTotalCoinsCollectedBy(700);
		Menu.OnResetClick();
		Play.Wait(0.5f);
		Assert.Equal(Menu.PAGE_TYPE.RESET, Menu.m_pageType);
		Menu.OnResetClickYes();
		Play.Wait(0.5f);
		Assert.Equal(500, PlayerPrefs.GetInt("total_coins_collected"));
		Assert.Equal(0, PlayerPrefs.GetInt("sfx_status"));
		Assert.Equal(0, PlayerPrefs.GetInt("music_status"));
		Assert.True(Menu.m_resetSuccess_GO.activeSelf);
		// After reset, level 1 of location 1 is locked again and its thread turns grey.
		Assert.False(Menu.m_levelContent_GO[0].transform.Find("1").GetComponent<Button>().interactable);
		Assert.Equal(Color.grey, Play.Get<UnlockManager>().m_threadImage_A1.color);
	}

	[Fact]
	public void CustomisationPicksPacksForBothChargesAndRestoresDefaults()
	{
		Play.Start("menu");
		StoreScreen store = Play.Get<StoreScreen>();
		// Unlocking 15 levels before opening the store lets the eye and hair packs used below
		// apply.
		Play.Progress.SetLevelsUnlocked(15);
		Menu.OnStoreClick();
		Play.Wait(1.5f);
		Assert.True(Menu.m_store_GO.activeSelf);
		Assert.Equal(Menu.m_blueChargeScript.m_storePos, Menu.m_blueChargeScript.transform.localPosition);
		store.OnClickEyePack(2);
		store.OnClickHairPack(10);
		// The eye pack is saved under male_eye and shown as specs on the red charge, while the
		// hair pack is shown on the blue charge.
		Assert.Equal(2, PlayerPrefs.GetInt("male_eye"));
		Assert.True(store.m_redSpecs.gameObject.activeSelf);
		Assert.Equal("Charges/Red/Specs/2", store.m_redSpecs.sprite.name);
		Assert.Equal("Charges/Blue/Hair/10", store.m_blueHair.sprite.name);
		// Restore returns to default looks: the blue specs are hidden and the blue hair goes back
		// to sprite 0.
		store.OnClickCustomRestore();
		Assert.False(store.m_blueSpecs.gameObject.activeSelf);
		Assert.Equal("Charges/Blue/Hair/0", store.m_blueHair.sprite.name);
		store.OnClickBtnEye();
		Play.Wait(0.6f);
		// The eye tab scrolls the customisation list; after 0.6 seconds its y is expected at
		// -1382, compared to one decimal place.
		Assert.Equal(-1382f, store.m_rectCustom.anchoredPosition.y, 1);
	}

	[Fact]
	public void UnlocksALevelSetWithCoins()
	{
		Play.Start("menu");
		Menu.OnLocationClick(1);
		Play.Wait(1f);
		// Three outcomes for the same set: without its previous level reached, the finish-levels
		// popup; with it reached but coins short, the more-levels popup with Add Coins; with
		// enough coins, the price offer.
		Menu.OnClickLevelSet(1);
		Play.Wait(0.5f);
		Assert.Equal(LocalisationManager.Instance.m_strPopupFinishLevels, PopupWindow.Instance.m_text.text);
		Play.Progress.SetPreviousLevelToSet(1, 1);
		Menu.OnClickLevelSet(1);
		Play.Wait(0.5f);
		Assert.Equal(LocalisationManager.Instance.m_strPopupMoreLevels, PopupWindow.Instance.m_text.text);
		Assert.True(PopupWindow.Instance.m_addCoins_GO.activeSelf);
		// 500 starting coins plus 1500 gives 2000; the set costs 1000, so 1000 remain after Yes.
		Play.Progress.AddTotalCoinsCollectedBy(1500);
		Menu.OnClickLevelSet(1);
		Play.Wait(0.5f);
		Assert.Equal("Would you like to unlock levels with 1000 coins ?", PopupWindow.Instance.m_text.text);
		// Forcing button 8 off first proves that the unlock is what turns it back on.
		Menu.m_levelContent_GO[0].transform.Find("8").GetComponent<Button>().interactable = false;
		PopupWindow.Instance.OnClickYes();
		Play.Wait(1f);
		Assert.Equal(1000, PlayerPrefs.GetInt("total_coins_collected"));
		Assert.Equal(1, Play.Progress.GetLevelSetUnlocked(1));
		Transform button = Menu.m_levelContent_GO[0].transform.Find("8");
		Assert.True(button.GetComponent<Button>().interactable);
		// The unlock effect is expected as the newest child of the button.
		Assert.Equal("LevelUnlockFx(Clone)", button.GetChild(button.childCount - 1).name);
		Assert.False(PopupWindow.Instance.m_popup_GO.activeSelf);
	}
}

public class MenuOverlayTests
{
	static Menu Menu { get { return Play.Get<Menu>(); } }

	/// <summary>
	/// Steps through the wheel's opening: the white screen shows first, then the wheel replaces the
	/// red charge, then the white screen goes away.
	/// </summary>
	[Fact]
	public void SpinWheelOpensSpinsSavesTheRewardAndCancels()
	{
		Play.Start("menu");
		SpinsManager spins = SpinsManager.Instance;
		spins.OnSpinMainmenuClick();
		Play.Wait(0.5f);
		Assert.True(spins.m_whitescreen_GO.activeSelf);
		Play.Wait(0.5f);
		Assert.True(spins.m_spinWheelScreen_GO.activeSelf);
		Assert.False(Menu.m_redChargeScript.gameObject.activeSelf);
		Play.Wait(0.5f);
		Assert.False(spins.m_whitescreen_GO.activeSelf);

		// The spin is expected to end within 7 seconds, with the hint, volt and spin labels
		// refreshed from progress.
		spins.OnClickSpinBtn();
		Assert.True(spins.m_wheelSpinning);
		Play.Wait(7f);
		Assert.False(spins.m_wheelSpinning);
		Assert.Equal(Play.Progress.GetHintsLeft().ToString(), spins.m_txtHints.text);
		Assert.Equal(Play.Progress.GetBatteryCharger().ToString(), spins.m_txtVolts.text);
		Assert.Equal(Play.Progress.GetSpinsLeft().ToString(), spins.m_txtSpins.text);
		// The one spin of a fresh install is spent; the segment adds at most 2 of one kind.
		int gained = Play.Progress.GetHintsLeft() - 3 + Play.Progress.GetBatteryCharger() - 3 + Play.Progress.GetSpinsLeft();
		Assert.InRange(gained, 0, 2);

		// Cancel hides the wheel, brings the red charge back and animates the bottom panel in.
		spins.OnClickSpinCancel();
		Play.Wait(1.5f);
		Assert.False(spins.m_spinWheelShown);
		Assert.False(spins.m_spinWheelScreen_GO.activeSelf);
		Assert.True(Menu.m_redChargeScript.gameObject.activeSelf);
		Assert.Contains("in", Menu.m_animBottomPan.triggers);
	}

	[Fact]
	public void GalleryShowsFoundPhotosCollectsAPhotoAndCloses()
	{
		Play.Start("menu");
		// Status 2 shows the photo, status 1 shows a coin to collect, and an unset status shows no
		// sprite; the reload lets MementoManager read these values and the achievement static.
		Play.Progress.SetMementoStatus(1, 2);
		Play.Progress.SetMementoStatus(2, 1);
		GameProgress.m_achievementDone = true;
		Play.Reload();
		MementoManager gallery = MementoManager.Instance;
		Assert.True(gallery.m_exclaim_GO.activeSelf);
		gallery.OnClickMementoButton();
		Play.Wait(1f);
		Assert.False(gallery.m_exclaim_GO.activeSelf);
		Assert.True(gallery.m_mementoScreen_GO.activeSelf);
		Transform screen = gallery.m_mementoScreen_GO.transform;
		Assert.Equal("Memento/M1", screen.Find("btn_memento_1").GetComponent<Image>().sprite.name);
		Assert.True(screen.Find("btn_memento_2/coin").gameObject.activeSelf);
		Assert.Null(screen.Find("btn_memento_3").GetComponent<Image>().sprite);

		// Clicking a status-1 icon collects it: the coin hides, the status becomes 2, and the
		// full-size photo opens.
		gallery.OnClickMementoIcon(2);
		Assert.False(screen.Find("btn_memento_2/coin").gameObject.activeSelf);
		Assert.Equal(2, Play.Progress.GetMementoStatus(2));
		Assert.True(gallery.m_mementoFull_GO.activeSelf);
		Assert.Equal("Memento/M2", gallery.m_mementoFull_GO.GetComponent<Image>().sprite.name);
		gallery.OnClickMementoFull();
		Play.Wait(0.6f);
		Assert.False(gallery.m_mementoFull_GO.activeSelf);

		gallery.OnClickBackMementoScreen();
		Play.Wait(1f);
		Assert.False(gallery.m_isVisible);
		Assert.False(gallery.m_mementoScreen_GO.activeSelf);
	}

	[Fact]
	public void PendingTutorialPopupGivesCoinsAndStepsThroughItsTwoPages()
	{
		Play.Start("menu");
		// Stage 1 on reload is expected to pay 50 coins (500 to 550), advance the stage to 2 and
		// open the tutorial-complete popup with no No button.
		Play.Progress.SetTutorialStage(1);
		Play.Reload();
		Play.Wait(0.5f);
		PopupWindow popup = PopupWindow.Instance;
		Assert.Equal(550, Play.Progress.GetTotalCoinsCollected());
		Assert.Equal(2, Play.Progress.GetTutorialStage());
		Assert.Equal(LocalisationManager.Instance.m_strPopupTutComplete, popup.m_text.text);
		Assert.False(popup.m_no_GO.activeSelf);
		// The first Yes turns to a second page instead of closing; the second Yes closes the popup
		// and plays the unlock effect on the second tutorial level.
		popup.OnClickYes();
		Play.Wait(0.3f);
		Assert.Equal(LocalisationManager.Instance.m_strPopupUniteCouple, popup.m_text.text);
		popup.OnClickYes();
		Play.Wait(1f);
		Assert.False(popup.m_popup_GO.activeSelf);
		Transform button = Menu.m_levTut2_GO.transform;
		Assert.Equal("LevelUnlockFx(Clone)", button.GetChild(button.childCount - 1).name);
	}

	[Fact]
	public void NewLocationPopupIsClearedByYesAndTheQuitPopupQuits()
	{
		Play.Start("menu");
		// A pending new-location flag opens its popup on reload, and Yes clears the flag to 0.
		Play.Progress.SetNewLocationUnlocked(1);
		Play.Reload();
		Play.Wait(0.5f);
		PopupWindow popup = PopupWindow.Instance;
		Assert.Equal(LocalisationManager.Instance.m_strPopupNewLocation, popup.m_text.text);
		Assert.False(popup.m_no_GO.activeSelf);
		popup.OnClickYes();
		Play.Wait(1f);
		Assert.Equal(0, Play.Progress.GetNewLocationUnlocked());

		// The quit popup is the one case here that shows No; Yes asks the host to quit.
		Menu.OnClickExit();
		Play.Wait(0.7f);
		Assert.Equal(LocalisationManager.Instance.m_strPopupQuitGame, popup.m_text.text);
		Assert.True(popup.m_no_GO.activeSelf);
		popup.OnClickYes();
		Play.Wait(0.3f);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void AddCoinsOnTheLockedPopupOpensTheStore()
	{
		Play.Start("menu");
		Menu.OnLocationClick(1);
		Play.Wait(1f);
		// With only the starting 500 coins the set is too dear, so the popup offers Add Coins in
		// place of Yes.
		Play.Progress.SetPreviousLevelToSet(2, 1);
		Menu.OnClickLevelSet(2);
		Play.Wait(0.5f);
		Assert.True(PopupWindow.Instance.m_addCoins_GO.activeSelf);
		Assert.False(PopupWindow.Instance.m_yes_GO.activeSelf);
		PopupWindow.Instance.OnClickAddCoins();
		Play.Wait(1f);
		Assert.Equal(Menu.PAGE_TYPE.STORE, Menu.m_pageType);
		Assert.True(Menu.m_store_GO.activeSelf);
		Assert.False(Menu.m_redChargeScript.gameObject.activeSelf);
	}

	[Fact]
	public void PurchasePagesShowPricesAndAnUnpaidPurchaseGrantsNothing()
	{
		Play.Start("menu");
		// Prices are recorded before the reload so IAP reads them when the scene loads; the
		// recorded amounts are expected to show as "USD 1" and "EUR 2".
		GoogleIAB.RecordSku("hints_3", "USD", 1990000);
		GoogleIAB.RecordSku("no_ads_10_spins", "EUR", 2990000);
		Play.Reload();
		IAP iap = Play.Get<IAP>();
		StoreScreen store = Play.Get<StoreScreen>();
		Assert.Equal("USD 1", iap.m_txtHintsPriceIAPMenu[0].text);
		Assert.Equal("EUR 2", iap.m_txtNoAdsPriceIAPMenu.text);

		Menu.OnMonetClick();
		Play.Wait(0.5f);
		Assert.Equal(Menu.PAGE_TYPE.MONET, Menu.m_pageType);
		Assert.True(store.m_monetHints_GO.activeSelf);
		store.OnClickMonetCharge();
		Assert.True(store.m_monetCharge_GO.activeSelf);
		Assert.False(store.m_monetHints_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strCharge, store.m_txtMonetTitle.text);
		store.OnClickMonetNoAds();
		Assert.True(store.m_btnBuy_GO.activeSelf);
		Assert.False(store.m_txtAlreadyBoughtNoAds.gameObject.activeSelf);

		// No payment is recorded for these products, so clicking them must leave hints at 3 and
		// the starter pack unbought.
		iap.OnClickProduct(1);
		iap.OnClickProduct(22);
		Assert.Equal(3, Play.Progress.GetHintsLeft());
		Assert.Equal(0, Play.Progress.GetIAPStarterPack());

		Menu.OnClickStarterPack();
		Assert.True(Menu.m_starterPackPopup_GO.activeSelf);
		// Closing the starter pack popup keeps its menu button visible, because the pack was not
		// bought.
		Menu.OnClickStarterPackClose();
		Assert.False(Menu.m_starterPackPopup_GO.activeSelf);
		Assert.True(Menu.m_btnStarterPack_GO.activeSelf);
	}

	[Fact]
	public void BackKeyOnTheMainPageAsksToQuitAndClosesThePopup()
	{
		Play.Start("menu");
		// On the main page the first Escape opens the quit popup and the second closes it, leaving
		// the page on MAIN.
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.5f);
		Assert.True(PopupWindow.Instance.m_isVisible);
		Assert.Equal(LocalisationManager.Instance.m_strPopupQuitGame, PopupWindow.Instance.m_text.text);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.6f);
		Assert.False(PopupWindow.Instance.m_isVisible);
		Assert.False(PopupWindow.Instance.m_popup_GO.activeSelf);
		Assert.Equal(Menu.PAGE_TYPE.MAIN, Menu.m_pageType);
	}
}
