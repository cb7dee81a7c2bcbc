/*
 * Exercises the running game, its pieces and the level editor by calling handlers directly,
 * advancing time with Play.Wait, then asserting on the objects, animator triggers, sprites, texts
 * and saved progress left behind. Play.StartGame takes a level and an objective, as
 * GetLevelProgressObjective(5, 1) and the later "5_2" level string pair them; Play.Start loads a
 * scene by name. Host.Online and Host.ReleaseKey drive Application.internetReachability and the
 * key that Input.GetKeyUp compares against. Coin totals in these tests start from 500:
 * UpdateTotalCoinsBy(25) reads "525".
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Looked up on each access, so after a reload these return the new scene's objects; the replay
	/// check with Assert.NotSame depends on that.
	/// </summary>
	static MenuIngame Hud { get { return Play.Get<MenuIngame>(); } }
	static Game Game { get { return Play.Get<Game>(); } }

	/// <summary>
	/// Batteries are numbered from 1 here while m_listBattery is zero-based, so Battery(1) is
	/// element 0.
	/// </summary>
	static GameObject Battery(int n) { return Game.m_listBattery[n - 1]; }

	/// <summary>
	/// A volt slot counts as lit when the child "volts/&lt;slot&gt;" has its own active flag set;
	/// activeSelf ignores its parents.
	/// </summary>
	static bool Lit(int battery, int slot) { return Battery(battery).transform.Find("volts/" + slot).gameObject.activeSelf; }

	[Fact]
	public void LevelStartFillsTheHudShowsTheTutorialAndSpawnsTheBatteries()
	{
		Play.StartGame(17, 1);
		Assert.Equal("game", Application.loadedLevelName);
		// Level 17, objective 1 opens with 3 hints, 3 charges and 0 stars, no override sprite on
		// star 2 and the timer hidden; level 20 objective 3 below shows the timer.
		Assert.Equal("3", Hud.m_hints_GO.transform.Find("Text").GetComponent<Text>().text);
		Assert.Equal("3", Hud.m_chargerText.text);
		Assert.Equal("0", Hud.m_starsTotalHeader.text);
		Assert.True(Hud.m_starsHud_GO.activeSelf);
		Assert.Null(Hud.m_hudStar2_GO.GetComponent<Image>().overrideSprite);
		Assert.False(Hud.m_canvas.transform.Find("timer").gameObject.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strGameLost, LocalisationManager.Instance.m_txtGameLost.text);
		Assert.Equal(Game.GameState.PLAYING, Game.m_gameState);
		Assert.False(Game.m_hintsMode);

		TutorialManager tutorial = Game.m_tutorialManager;
		// The tutorial is up at once and blocks play: the first battery's collider is off while it
		// shows, and no fullscreen tutorial exists for this level.
		Assert.True(tutorial.m_tutShown);
		Assert.Equal(LocalisationManager.Instance.m_strTutBattery, tutorial.m_tut_GO.transform.Find("Canvas/txtTitle").GetComponent<Text>().text);
		Assert.False(Battery(1).GetComponent<BoxCollider2D>().enabled);
		Assert.False(tutorial.m_tutFullscreen_GO != null);

		// After 2.5 s the tutorial has been told to show and the batteries are spawned: slot 3 of
		// battery 1 is lit but slot 4 is not, and its glow is on.
		Play.Wait(2.5f);
		Assert.Contains("show", tutorial.m_tut_GO.GetComponent<Animator>().triggers);
		Assert.True(Lit(1, 3));
		Assert.False(Lit(1, 4));
		Assert.True(Lit(2, 2));
		Assert.Contains("show_quick", Battery(1).GetComponentInChildren<Animator>().triggers);
		Assert.True(Battery(1).transform.Find("glowFX").gameObject.activeSelf);
	}

	[Fact]
	public void PauseResumeSoundAndBackToTheMenu()
	{
		Play.StartGame(3, 1);
		// Each OnPauseClick flips m_gamePaused, firing "in" on pausing and "out" on resuming;
		// Last() reads the most recent trigger.
		Hud.OnPauseClick();
		Assert.True(Hud.m_gamePaused);
		Assert.Equal("in", Hud.m_animPause.triggers.Last());
		Hud.OnPauseClick();
		Assert.False(Hud.m_gamePaused);
		Assert.Equal("out", Hud.m_animPause.triggers.Last());

		// Turning both sounds off stores an sfx status of 0, shows the music red line and
		// deactivates both audio source objects.
		Hud.OnAudioClick();
		Hud.OnMusicClick();
		Assert.Equal(0, Play.Progress.GetSfxStatus());
		Assert.True(Hud.m_musicRedline.activeSelf);
		Assert.False(AudioManagerIngame.Instance.m_musicSource.gameObject.activeSelf);
		Assert.False(AudioManagerIngame.Instance.m_audioSource.gameObject.activeSelf);

		// Kept across the replay so the new scene's Game can be told apart from the old one.
		Game before = Game;
		Hud.OnReplayClick();
		Play.Wait(1.5f);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.NotSame(before, Game);
		// The sound setting outlives the reload: the new HUD still shows the audio red line.
		Assert.True(Hud.m_audioRedline.activeSelf);

		Hud.OnMenuClick();
		Play.Wait(0.5f);
		// Half a second after the menu click the title shows the English logo sprite; the menu
		// loads at 1.5 s in all and opens on its main page.
		Assert.Equal("English/Game/logo", Hud.m_ImgGameTitle.sprite.name);
		Play.Wait(1f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Menu.PAGE_TYPE.MAIN, Play.Get<Menu>().m_pageType);
	}

	[Fact]
	public void WinSavesProgressAddsStarsAndCoinsAndAsksForAReview()
	{
		Play.StartGame(5, 1);
		int scores = PlayGameServices.Scores.Count;
		// A 3-star win: by 2.2 s the end panel shows, objective 1 of level 5 stores 3 stars, the
		// star total is 3 and the last posted score is 3.
		Hud.ShowScoreboardWon(3);
		Play.Wait(2.2f);
		Assert.True(Hud.m_gameEnd.activeSelf);
		Assert.Equal(3, Play.Progress.GetLevelProgressObjective(5, 1));
		Assert.Equal(3, Play.Progress.GetTotalStarsCollected());
		Assert.Equal(3, PlayGameServices.Scores.Last().Value);
		Assert.True(Hud.m_catGeneral_GO.activeSelf);
		Assert.True(Hud.m_btnObjectiveColored.GetComponent<Button>().interactable);
		// The review prompt appears 3 s later. Coins read 550, so from the 500 start this 3-star
		// win paid 50.
		Play.Wait(3f);
		Assert.True(Hud.m_rateGame_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strRateHeader, Hud.m_txtRateHeader.text);
		Assert.True(Hud.m_objectiveGeneral.transform.Find("reward_3/reward_3_3_filled").gameObject.activeSelf);
		Assert.Equal(550, Play.Progress.GetTotalCoinsCollected());
		Assert.Equal("550", Hud.m_coinsTotalHeader.text);
		Assert.Equal("3", Hud.m_starsTotalHeader.text);
		Assert.Equal(1, Play.Progress.GetScoreboardShowCount());

		// Declining the review stores a later reminder and the prompt is destroyed within 0.5 s.
		Hud.OnClickRateNo();
		Play.Wait(0.5f);
		Assert.Equal(1, Play.Progress.GetReviewLater());
		Assert.True(Hud.m_rateGame_GO == null);

		// Choosing the coloured objective swaps Replay for Play; Play reloads the same level on
		// objective 2, kept as "5_2" and in GameProgress.m_currentObjective.
		Hud.OnClickObjectiveColored();
		Assert.True(Hud.m_btnPlay.activeSelf);
		Assert.False(Hud.m_btnReplay.activeSelf);
		Hud.OnClickScoreboardPlay();
		Play.Wait(1.5f);
		Assert.Equal("5_2", Game.m_strLevelToPlay);
		Assert.Equal(2, GameProgress.m_currentObjective);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void NextLevelReturnsToTheLevelMap()
	{
		// A 1-star win on level 20 then Next Level returns to the menu's level-selection page with
		// the second location shown and m_GPGMain_GO hidden; coins rise by 10 over the 500 start.
		Play.StartGame(20, 1);
		Hud.ShowScoreboardWon(1);
		Play.Wait(3f);
		Hud.OnClickNextLevel();
		Play.Wait(1.5f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(Menu.PAGE_TYPE.LEVEL_SELECTION, Play.Get<Menu>().m_pageType);
		Assert.True(Play.Get<Menu>().m_location2.activeSelf);
		Assert.False(Play.Get<Menu>().m_GPGMain_GO.activeSelf);
		Assert.Equal(10, Play.Progress.GetTotalCoinsCollected() - 500);
	}

	[Fact]
	public void LossShowsThePictureOfItsCause()
	{
		Play.StartGame(9, 1);
		// The loss picture follows the enemy type: INSULATOR gives the insulator picture and TIMER
		// the time-up one. The level label reads "Level 9" and Next is hidden.
		Hud.ShowScoreboardLost(1, (int)Game.ScoreBoard_Enemy.INSULATOR);
		Assert.True(Hud.m_gameLost.activeSelf);
		Assert.Equal("GameLost/redChargeInsulator", Hud.m_gameLost.GetComponent<Image>().sprite.name);
		Assert.Equal("Level 9", Hud.m_txtLevelNum.text);
		Assert.False(Hud.m_btnNext.activeSelf);
		Hud.ShowScoreboardLost(-1, (int)Game.ScoreBoard_Enemy.TIMER);
		Assert.Equal("English/Game/timeUp", Hud.m_gameLost.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ContinueAfterALossRestoresTheRecordedChain()
	{
		// The red charge is moved, re-anchored to the bulb node and hidden to stand for a broken
		// chain; accepting the continue must restore its start position, first anchor and
		// visibility, make the bulb node opaque and turn the line green.
		Play.StartGame(9, 1);
		Charge red = Game.m_redChargeScript;
		Vector3 redStart = red.transform.position;
		GameObject firstNode = red.m_anchorGO;
		red.transform.position = new Vector3(9f, 9f, 0f);
		red.m_anchorGO = Game.m_bulbNodeGO;
		red.gameObject.SetActive(false);
		Hud.ShowVideoContinue(Game.ScoreBoard_Enemy.STRING);
		// Set by hand so the assertions can see OnClickVideoContinueYes clear it.
		Game.m_videoContinueShown = true;
		Assert.True(Hud.m_videoContinue_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strDeathString, Hud.m_videoContinueTxt.text);

		Hud.OnClickVideoContinueYes();
		Assert.True(red.gameObject.activeSelf);
		Assert.Equal(redStart, red.transform.position);
		Assert.Same(firstNode, red.m_anchorGO);
		Assert.Equal(1f, Game.m_bulbNodeGO.GetComponent<SpriteRenderer>().color.a);
		Assert.False(Hud.m_videoContinue_GO.activeSelf);
		Assert.False(Game.m_videoContinueShown);
		Assert.Equal(Color.green, red.GetComponent<LineRenderer>().startColor);
	}

	[Fact]
	public void NoContinueLosesTheGame()
	{
		// Declining the continue ends the game as lost, fires "out" on the hints HUD, shows the
		// lone-charge picture, and the dialog is destroyed within 0.5 s.
		Play.StartGame(9, 1);
		Game.m_lostCharge = 2;
		Hud.ShowVideoContinue(Game.ScoreBoard_Enemy.LONE_CHARGE);
		Hud.OnClickVideoContinueNo();
		Assert.Equal(Game.GameState.LOST, Game.m_gameState);
		Assert.Equal("out", Hud.m_animHUD_hints.triggers.Last());
		Assert.Equal("GameLost/redLoneCharge", Hud.m_gameLost.GetComponent<Image>().sprite.name);
		Play.Wait(0.5f);
		Assert.True(Hud.m_videoContinue_GO == null);
	}

	[Fact]
	public void VideoHintAndChargeAddOneEachAndNeedANetwork()
	{
		Play.StartGame(9, 1);
		// Watching the hint video adds one hint, 3 to 4, updates the label and closes the dialog;
		// declining the charge offer leaves 3 charges.
		Hud.ShowVideoHint();
		Assert.True(Hud.m_videoHint_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strVideoHints, Hud.m_txtWatchVideoDesc.text);
		Hud.OnClickVideoHintYes();
		Assert.Equal(4, Play.Progress.GetHintsLeft());
		Assert.Equal("4", Hud.m_hints_GO.transform.Find("Text").GetComponent<Text>().text);
		Assert.False(Hud.m_videoHint_GO.activeSelf);

		Hud.ShowVideoCharge();
		Hud.OnClickVideoChargeNo();
		Assert.False(Hud.m_videoCharge_GO.activeSelf);
		Assert.Equal(3, Play.Progress.GetBatteryCharger());

		// Host.Online overrides the interface scan in Application.internetReachability, so false
		// reads as NotReachable: Yes then keeps the dialog open with the no-network message and
		// adds nothing. Once online, the same handler adds one charge, 3 to 4.
		Host.Online = false;
		Play.Wait(1.1f);
		Hud.ShowVideoCharge();
		Hud.OnClickVideoChargeYes();
		Assert.True(Hud.m_videoCharge_GO.activeSelf);
		Assert.Equal(LocalisationManager.Instance.m_strNoNetworkAds, Hud.m_videoMsg3Txt_GO.GetComponent<Text>().text);
		Assert.Equal(3, Play.Progress.GetBatteryCharger());
		Host.Online = true;
		Play.Wait(1.1f);
		Hud.OnClickVideoChargeYes();
		Assert.Equal(4, Play.Progress.GetBatteryCharger());
		Assert.Equal("4", Hud.m_chargerText.text);
	}

	[Fact]
	public void HudFollowsStarsTimerHintsChargerAndHides()
	{
		// Level 20 objective 3 shows the timer and fills star 2 with the red-blue sprite.
		Play.StartGame(20, 3);
		Assert.Equal("StarHUD/redBlueStarFill", Hud.m_hudStar2_GO.GetComponent<Image>().overrideSprite.name);
		Assert.True(Hud.m_canvas.transform.Find("timer").gameObject.activeSelf);
		Hud.UpdateStarsHUD(2);
		Assert.True(Hud.m_hudStar2_GO.activeSelf);
		Assert.False(Hud.m_hudStar1_GO.activeSelf);
		// With 15 s passed in, the timer text reads "15" and the filler stands at 0.25 to three
		// decimals.
		Hud.UpdateTimerDisplay(15, TimerValues.timerForLevel[20]);
		Assert.Equal("15", Hud.m_canvas.transform.Find("timer/Text").GetComponent<Text>().text);
		Assert.Equal(0.25f, Hud.m_timerFillerImage.fillAmount, 3);
		Hud.UpdateHintsDisplay(-2);
		Assert.Equal("0", Hud.m_hints_GO.transform.Find("Text").GetComponent<Text>().text);
		Hud.DisableHintsBtn();
		Assert.False(Hud.m_hints_GO.GetComponent<Button>().interactable);
		// Adding 2 charges takes the total from 3 to 5 and makes the charger button usable again
		// after DisableChargerBtn.
		Hud.DisableChargerBtn();
		Hud.UpdateTotalChargerBy(2);
		Assert.Equal(5, Play.Progress.GetBatteryCharger());
		Assert.True(Hud.m_canvas.transform.Find("charger").GetComponent<Button>().interactable);
		Hud.UpdateTotalCoinsBy(25);
		Assert.Equal("525", Hud.m_coinsTotalHeader.text);
		// HideHUD fires "out" on the pause button's animator.
		Hud.HideHUD();
		Assert.Equal("out", Hud.m_animHUD_pauseBtn.triggers.Last());
	}
}

/// <summary>
/// Checks the tutorial, batteries, blockers, pulses, purchases, sounds and back key inside a
/// running level.
/// </summary>
public class GamePieceTests
{
	static MenuIngame Hud { get { return Play.Get<MenuIngame>(); } }
	static Game Game { get { return Play.Get<Game>(); } }

	[Fact]
	public void LevelTutorialBlocksBatteriesUntilOk()
	{
		// Level 6 shows the insulator tutorial with the first battery's collider off;
		// DestroyTutorial brings the collider back and fires "hide" within 0.5 s, and the object
		// is gone 1 s after that.
		Play.StartGame(6, 1);
		TutorialManager tutorial = Game.m_tutorialManager;
		GameObject tut = tutorial.m_tut_GO;
		Assert.Equal(LocalisationManager.Instance.m_strTutInsulator, tut.transform.Find("Canvas/txtTitle").GetComponent<Text>().text);
		Assert.False(Game.m_listBattery[0].GetComponent<BoxCollider2D>().enabled);
		tutorial.DestroyTutorial();
		Play.Wait(0.5f);
		Assert.True(Game.m_listBattery[0].GetComponent<BoxCollider2D>().enabled);
		Assert.Contains("hide", tut.GetComponent<Animator>().triggers);
		Assert.False(tutorial.m_tutShown);
		Play.Wait(1f);
		Assert.True(tut == null);
	}

	[Fact]
	public void FullscreenTutorialAndRegionBoxesOnLevelZero()
	{
		// Level 0 is reached through the menu's level click; 2.5 s later the fullscreen region
		// tutorial shows.
		Play.Start("menu");
		Play.Get<Menu>().OnLevelClicked(0);
		Play.Wait(2.5f);
		TutorialManager tutorial = Game.m_tutorialManager;
		Assert.True(tutorial.m_tutFullscreen_GO.activeSelf);
		Assert.Equal("Tutorial/Prequel/tut_region", tutorial.m_tutFullscreenImage.sprite.name);
		Assert.Equal(LocalisationManager.Instance.m_strTutRegion, tutorial.m_txtTutRegion.text);
		Assert.True(tutorial.m_canvasWorldTut1_GO == null);

		// Region 1 places the vertical region box, named from its prefab path's last segment plus
		// "(Clone)" by Resources, at (3, 0, 0) with the English tutorial text; region 2 hides it
		// within 1.1 s.
		tutorial.ManageRegions(1);
		GameObject box = Host.Objects.First(go => go.name == "tut_region_box_ver(Clone)");
		Assert.True(box.activeSelf);
		Assert.Equal(new Vector3(3f, 0f, 0f), box.transform.position);
		Assert.Equal("English/Game/tutorial2Text", box.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		tutorial.ManageRegions(2);
		Play.Wait(1.1f);
		Assert.False(box.activeSelf);

		tutorial.OnClickTutFullscreenPlay();
		Play.Wait(2f);
		Assert.True(tutorial.m_tutFullscreen_GO == null);
		Assert.False(tutorial.m_tutShown);
	}

	[Fact]
	public void BatteryLosesAVoltPerUseDiesAndRechargesFromDeath()
	{
		Play.StartGame(9, 1);
		Play.Wait(2.5f);
		// Battery 2 starts with 2 volts: each UpdateVolts(-1) removes one and hides its slot, and
		// 0 fires "death", spawns the discharge effect, plays the die sound and shows the charger
		// button, with a hand pointer 0.6 s later.
		Battery battery = Game.m_listBattery[1].GetComponent<Battery>();
		battery.FlashBatteryMain();
		Assert.Equal("click", battery.GetComponentInChildren<Animator>().triggers.Last());
		battery.UpdateVolts(-1);
		Assert.Equal(1, battery.m_volts);
		Assert.False(battery.m_voltsGO.transform.Find("2").gameObject.activeSelf);
		battery.UpdateVolts(-1);
		Assert.Equal(0, battery.m_volts);
		Assert.Equal("death", battery.GetComponentInChildren<Animator>().triggers.Last());
		Assert.Contains("BatteryDischargeFx(Clone)", Host.Objects.Select(go => go.name));
		Assert.Equal(AudioManagerIngame.Instance.m_batteryDie.name, AudioManagerIngame.Instance.m_audioSource.played.Last());
		Assert.True(Game.m_tutorialManager.m_chargerBtn.gameObject.activeSelf);
		Play.Wait(0.6f);
		Assert.Contains("tut_hand_pointer(Clone)", Host.Objects.Select(go => go.name));

		// Charging the dead battery succeeds and refills it to 6 volts within 0.5 s; a second try
		// on the full battery returns false, and the pointer is gone 2.5 s later.
		Assert.True(battery.TryChargingBattery());
		Play.Wait(0.5f);
		Assert.Equal(6, battery.m_volts);
		Assert.True(battery.m_voltsGO.transform.Find("6").gameObject.activeSelf);
		Assert.Equal("idle", battery.GetComponentInChildren<Animator>().triggers.Last());
		Assert.Equal(1, Play.Progress.GetBatteryChargedOnce());
		Assert.False(battery.TryChargingBattery());
		Play.Wait(2.5f);
		Assert.DoesNotContain("tut_hand_pointer(Clone)", Host.Objects.Select(go => go.name));

		// 3 s on, some battery blinks; FadeOutBattery started on the battery destroys it within
		// 0.1 s.
		Play.Wait(3f);
		Assert.Contains("blink", Game.m_listBattery.SelectMany(b => b.GetComponentInChildren<Animator>().triggers));
		StartCoroutineOn(battery, battery.FadeOutBattery());
		Play.Wait(0.1f);
		Assert.True(battery == null);
	}

	/// <summary>
	/// Hands an IEnumerator to the owner's StartCoroutine, used here for FadeOutBattery and
	/// FadeOutMusic.
	/// </summary>
	static void StartCoroutineOn(MonoBehaviour owner, System.Collections.IEnumerator routine) { owner.StartCoroutine(routine); }

	[Fact]
	public void BlockersSitBetweenTheirCellsAndBlockThem()
	{
		Play.StartGame(33, 1);
		// A two-cell blocker across columns 3 and 4 of row 2 sits half a unit right of cell (2, 3)
		// and answers True for 2 4, False for 3 4. A four-cell blocker at (3, 5) sits half a unit
		// right and down, True for 4 6, False for 5 5.
		Driver.Execute("new Blocker2 2 3 2 4");
		Assert.StartsWith("blocker_2(Clone): active at " + (Game.GetPosFromRowCol(2, 3) + new Vector3(0.5f, 0f, 0f)), Driver.Execute("show blocker_2(Clone)"));
		Assert.Equal("True\nFalse\n", Driver.Execute("call Blocker2.IsBlockingCharge 2 4") + Driver.Execute("call Blocker2.IsBlockingCharge 3 4"));
		Driver.Execute("new Blocker4 3 5");
		Assert.StartsWith("blocker_4(Clone): active at " + (Game.GetPosFromRowCol(3, 5) + new Vector3(0.5f, -0.5f, 0f)), Driver.Execute("show blocker_4(Clone)"));
		Assert.Equal("True\nFalse\n", Driver.Execute("call Blocker4.IsBlockingCharge 4 6") + Driver.Execute("call Blocker4.IsBlockingCharge 5 5"));
		// Built directly, a blocker along a row keeps angle 0 and one down a column turns to 270
		// degrees.
		Blocker2 wide = new Blocker2(2, 3, 2, 4);
		Blocker2 tall = new Blocker2(1, 1, 2, 1);
		Assert.Equal(0f, wide.m_GO.transform.eulerAngles.z);
		Assert.Equal(270f, tall.m_GO.transform.eulerAngles.z);
	}

	[Fact]
	public void PulsesWalkTheChainUntilTheGameIsWon()
	{
		// Level 3 has no object named Pulsar2, only Pulsar2Arrow. With no anchor the arrow is
		// hidden by 3.2 s; re-anchored, it shows within 8 s between the red charge and the bulb
		// along x, and a win destroys it within 0.1 s.
		Play.StartGame(3, 1);
		Assert.DoesNotContain("Pulsar2", Host.Objects.Select(go => go.name));
		GameObject arrow = GameObject.Find("Pulsar2Arrow");
		GameObject firstNode = Game.m_redChargeScript.m_anchorGO;
		Game.m_redChargeScript.m_anchorGO = null;
		Play.Wait(3.2f);
		Assert.False(arrow.GetComponent<SpriteRenderer>().enabled);
		Game.m_redChargeScript.m_anchorGO = firstNode;
		Play.Wait(8f);
		Assert.True(arrow.GetComponent<SpriteRenderer>().enabled);
		float x = arrow.transform.position.x;
		Assert.InRange(x, Game.m_redChargeScript.transform.position.x, Game.m_bulbNodeGO.transform.position.x);
		Game.m_gameState = Game.GameState.WON;
		Play.Wait(0.1f);
		Assert.True(arrow == null);

		// The Pulsar object has moved off the origin 2 s after the win.
		GameObject pulsar = GameObject.Find("Pulsar");
		Play.Wait(2f);
		Assert.NotEqual(Vector3.zero, pulsar.transform.position);
	}

	[Fact]
	public void InGamePurchasesGoThroughBilling()
	{
		Play.StartGame(9, 1);
		// Prices recorded before Play.Reload are read when IAP is built; the charge_6 price shows
		// as "USD 1". Product 5 with nothing paid leaves 3 hints; once charge_6 is paid, product
		// 15 takes charges from 3 to 9 and the sku is no longer owned.
		GoogleIAB.RecordSku("hints_5", "USD", 990000);
		GoogleIAB.RecordSku("charge_6", "USD", 1990000);
		Play.Reload();
		IAP iap = Play.Get<IAP>();
		Assert.Equal("USD 1", iap.m_txtChargePriceIAPGame.text);
		iap.OnClickProduct(5);
		Assert.Equal(3, Play.Progress.GetHintsLeft());
		GoogleIAB.RecordPaid("charge_6");
		iap.OnClickProduct(15);
		Assert.Equal(9, Play.Progress.GetBatteryCharger());
		Assert.Equal("9", Hud.m_chargerText.text);
		Assert.False(GoogleIAB.IsOwned("charge_6"));
	}

	[Fact]
	public void SoundsKeepTheirCoolDownsAndGates()
	{
		Play.StartGame(9, 1);
		AudioManagerIngame audio = AudioManagerIngame.Instance;
		int start = audio.m_audioSource.played.Count;
		// Angry plays nothing yet; the male voice plays, then a second voice and the surprise
		// straight after add nothing. After 2.1 s the surprise and collectable play but the
		// negative voice still doesn't, leaving just those two names.
		audio.PlayInsulatorAngry();
		Assert.Equal(start, audio.m_audioSource.played.Count);
		audio.PlayChargeVoice((int)Game.ColorCharge.POSITIVE);
		Assert.StartsWith("m_maleChargeVoice", audio.m_audioSource.played.Last());
		audio.PlayChargeVoice((int)Game.ColorCharge.NEGATIVE);
		audio.PlayInsulatorSurprise();
		Assert.Equal(start + 1, audio.m_audioSource.played.Count);
		Play.Wait(2.1f);
		audio.PlayInsulatorSurprise();
		audio.PlayChargeVoice((int)Game.ColorCharge.NEGATIVE);
		audio.PlayCollectable(3);
		Assert.Equal(new[] { "m_insualtorSurprise", "m_collectableMemento" }, audio.m_audioSource.played.Skip(start + 1));
		// The looping charger source plays until StopLoopingAudioSources deactivates it;
		// FadeOutMusic brings music volume to 0 within 1 s.
		audio.PlayChargerLooping();
		Assert.True(audio.m_audioSourceLooping_Charger.isPlaying);
		audio.StopLoopingAudioSources();
		Assert.False(audio.m_audioSourceLooping_Charger.gameObject.activeSelf);
		StartCoroutineOn(audio, audio.FadeOutMusic());
		Play.Wait(1f);
		Assert.Equal(0f, audio.m_musicSource.volume);

		Play.Reload("menu");
		// The menu's audio manager plays the negative charge's female voice on both calls in a
		// row.
		AudioManagerMenu.Instance.PlayChargeVoice((int)Game.ColorCharge.NEGATIVE);
		AudioManagerMenu.Instance.PlayChargeVoice((int)Game.ColorCharge.NEGATIVE);
		Assert.Equal(2, AudioManagerMenu.Instance.m_audioSource.played.Count(c => c.StartsWith("m_femaleChargeVoice")));
	}

	[Fact]
	public void BackKeyClosesVideoDialogsThenLeavesTheScoreboardElsePauses()
	{
		Play.StartGame(9, 1);
		Hud.ShowVideoCharge();
		// Input.GetKeyUp compares with Host.s_keyUp; ReleaseKey stands for a released Escape. The
		// first Escape closes the charge video dialog without pausing, the second pauses a
		// still-playing game.
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.False(Hud.m_videoCharge_GO.activeSelf);
		Assert.False(Hud.m_gamePaused);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.1f);
		Assert.True(Hud.m_gamePaused);
		Assert.Equal(Game.GameState.PLAYING, Game.m_gameState);
		// Resumes first; Escape with the continue dialog open then ends the game as lost and
		// unpaused, and a further Escape returns to the menu within 1.2 s.
		Hud.OnPauseClick();
		Hud.ShowVideoContinue(Game.ScoreBoard_Enemy.INSULATOR);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(0.5f);
		Assert.False(Hud.m_gamePaused);
		Assert.Equal(Game.GameState.LOST, Game.m_gameState);
		Assert.Equal("GameLost/redChargeInsulator", Hud.m_gameLost.GetComponent<Image>().sprite.name);
		Host.ReleaseKey(KeyCode.Escape);
		Play.Wait(1.2f);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}

/// <summary>
/// Checks the editor scene's pieces: grid placement, paths, scale, node markers, string colour,
/// click box and a bare battery.
/// </summary>
public class EditorTests
{
	[Fact]
	public void PiecesArePlacedOnTheGridWithPathsAndScale()
	{
		Play.Start("editor");
		InsVaryEditor insulator = Play.Get<InsVaryEditor>();
		// One world unit per cell, column to x and row to negative y: row 2, col 3 lands at (3,
		// -2, 0) and the path ends at target (2, 6), or (6, -2, 0).
		insulator.m_row = 2;
		insulator.m_col = 3;
		insulator.m_targetRow = 2;
		insulator.m_targetCol = 6;
		insulator.SetPosition();
		insulator.SetLineRendererPosition();
		LineRenderer path = insulator.GetComponent<LineRenderer>();
		Assert.Equal(new Vector3(3f, -2f, 0f), insulator.transform.position);
		Assert.Equal(new Vector3(6f, -2f, 0f), path.positions[1]);

		SemiTransEditor semi = Play.Get<SemiTransEditor>();
		semi.m_row = 1;
		semi.m_targetRow = 4;
		semi.SetPosition();
		semi.SetLineRendererPosition();
		Assert.Equal(2, semi.m_dir);
		LoneVaryEditor lone = Play.Get<LoneVaryEditor>();
		// Scale sets x and y to 1.5 but leaves z at 0; a wall on row 4, col 0 lands at (0, -4, 0).
		lone.SetFieldScale(1.5f);
		Assert.Equal(new Vector3(1.5f, 1.5f, 0f), lone.transform.localScale);
		InsStaticEditor wall = Play.Get<InsStaticEditor>();
		wall.m_row = 4;
		wall.SetPosition();
		Assert.Equal(new Vector3(0f, -4f, 0f), wall.transform.position);
	}

	[Fact]
	public void NodeEditorMarkersFollowTheAngleAndTheStringIsColouredByLength()
	{
		Play.Start("editor");
		NodeEditor node = Play.Get<NodeEditor>();
		// Markers start at 0 degrees (red) and 270 (blue) as children of the node. 90 degrees on
		// marker 1 gives red row -1, col 0 and puts it 0.4 above the node; 180 on marker 2 gives
		// blue col -1.
		Assert.Equal(0f, node.m_redMarkerGO.transform.eulerAngles.z, 3);
		Assert.Equal(270f, node.m_blueMarkerGO.transform.eulerAngles.z, 3);
		Assert.Same(node.transform, node.m_redMarkerGO.transform.parent);
		node.UpdateParamsByAngle(1, 90f);
		Assert.Equal(-1, node.m_redRow);
		Assert.Equal(0, node.m_redCol);
		Assert.Equal(new Vector3(0f, 0.4f, 0f), node.m_redMarkerGO.transform.localPosition);
		node.UpdateParamsByAngle(2, 180f);
		Assert.Equal(-1, node.m_blueCol);

		LineRenderer line = node.GetComponent<LineRenderer>();
		// The string colour follows anchor distance: green at first, orange (1, 0.5, 0) with the
		// anchor at x 9, red at x 10, where the line's end follows the anchor.
		Play.Wait(0.05f);
		Assert.Equal(Color.green, line.startColor);
		node.m_anchorGO.transform.position = new Vector3(9f, 0f, 0f);
		Play.Wait(0.05f);
		Assert.Equal(new Color(1f, 0.5f, 0f), line.startColor);
		node.m_anchorGO.transform.position = new Vector3(10f, 0f, 0f);
		Play.Wait(0.05f);
		Assert.Equal(Color.red, line.startColor);
		Assert.Equal(new Vector3(10f, 0f, 0f), line.positions[1]);
	}

	[Fact]
	public void ClickBoxParticleLayerAndABatteryWithoutVolts()
	{
		Play.Start("editor");
		// GUI.TextArea stores the last text it drew, so LastText shows the editor's "Click Here"
		// box; the Particles renderer sits on the ParticleFX sorting layer.
		Assert.Equal("Click Here", GUI.LastText);
		Assert.Equal("ParticleFX", GameObject.Find("Particles").GetComponent<Renderer>().sortingLayerName);
		Battery battery = Play.Get<Battery>();
		// An editor battery fires "show_quick" but hides its volts and glow, unlike a level
		// battery.
		battery.SpawnBattery();
		Play.Wait(2.5f);
		Assert.Contains("show_quick", battery.GetComponentInChildren<Animator>().triggers);
		Assert.False(battery.m_voltsGO.activeSelf);
		Assert.False(battery.m_glowFX_GO.activeSelf);
	}
}
