/*
 * Runs the in-game UI layer: the HUD counters for hints, charger, timer and stars, the pause menu,
 * the rewarded-video dialogs, the win and loss scoreboards, the rate prompt and the audio toggles.
 * Persistent values are read from and written to the GameProgress component found in Awake, while
 * round state such as the current level and objective lives in static GameProgress fields. Button
 * handlers disable the canvas GraphicRaycaster for a short time, wobble the pressed button and use
 * Invoke to run the real action after INVOKE_BUTTON_DELAY. Scene changes play the curtain
 * animation and load "game" or "menu" one second later. A won round goes ShowScoreboardWon, then
 * InvokeScoreBoardWon two seconds later, then the reward coroutines that add coins per newly
 * earned star.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
 
using Prime31;

public class MenuIngame : MonoBehaviour 
{
	/// <summary>
	/// The member order matters: ShowScoreboardLost casts a plain int to this enum, so TIMER is 0,
	/// STRING 1, INSULATOR 2 and LONE_CHARGE 3.
	/// </summary>
	private enum ScoreBoard_Enemy
	{
		TIMER,
		STRING,
		INSULATOR,
		LONE_CHARGE,
	};
	/// <summary>
	/// Coins paid for reaching star 1, 2 or 3 in the General mode (objective 1), looked up by
	/// GetCoinsToAddBy.
	/// </summary>
	const int COINS_GENERAL_STAR_1 = 10;
	const int COINS_GENERAL_STAR_2 = 15;
	const int COINS_GENERAL_STAR_3 = 25;
	/// <summary>
	/// Coins per star in the Colored mode (objective 2).
	/// </summary>
	const int COINS_COLORED_STAR_1 = 20;
	const int COINS_COLORED_STAR_2 = 25;
	const int COINS_COLORED_STAR_3 = 30;
	/// <summary>
	/// Coins per star in the Timer mode (objective 3).
	/// </summary>
	const int COINS_TIMER_STAR_1 = 25;
	const int COINS_TIMER_STAR_2 = 30;
	const int COINS_TIMER_STAR_3 = 50;
	/// <summary>
	/// Amount added to the star-progress fraction on each 0.02 s step of AnimateObjectivesReward,
	/// so one star's segment fills in roughly 20 steps.
	/// </summary>
	const float PROGRESS_BAR_SPEED = 0.05f;
	/// <summary>
	/// Seconds the GraphicRaycaster stays disabled after a click or dialog change, blocking further
	/// UI taps while animations play.
	/// </summary>
	const float RAYCASTER_DELAY = 0.6f;
	/// <summary>
	/// An interstitial ad is tried on every third won scoreboard, counted by the persistent
	/// scoreboard show count.
	/// </summary>
	const int SCOREBOARD_ADS_SHOW_FREQUENCY = 3;

	public GameObject m_canvas;
	/// <summary>
	/// Fetched in Start. EnableRaycasterAfter writes to it, so no dialog or click handler may run
	/// before Start.
	/// </summary>
	private GraphicRaycaster m_rayCaster;

	/// <summary>
	/// True while the pause panel is shown. The pause toggle, the back key and OnApplicationPause
	/// all read and set it.
	/// </summary>
	public bool			m_gamePaused;

	// Game panel references
	public Game			m_gameScript;
	public GameObject	m_pause;
	public GameObject	m_gameEnd;


	// Scoreboard references
	public GameObject m_btnObjectiveGeneral;
	public GameObject m_btnObjectiveColored;
	public GameObject m_btnObjectiveTimer;
	public GameObject m_objectiveGeneral;
	public GameObject m_objectiveColored;
	public GameObject m_objectiveTimer;
	public GameObject m_btnNext;
	public GameObject m_btnMenu;
	public GameObject m_btnPlay;
	public GameObject m_btnReplay;
	/// <summary>
	/// Found by name in Awake and used by nearly every method, so a GameObject called
	/// "GameProgress" with that component must exist in the scene.
	/// </summary>
	GameProgress m_gameProgressScript;
	public UnityEngine.UI.Text m_starsTotalHeader;
	public UnityEngine.UI.Text m_coinsTotalHeader;
	public UnityEngine.UI.Text m_trophiesTotalHeader;
	public GameObject m_starsCoins_1;
	public GameObject m_starsCoins_2;
	public GameObject m_starsCoins_3;
	public GameObject m_trophy_anim;
	// Hud references
	GameObject m_timerGO;
	Text m_timerText;
	public Image m_timerFillerImage;
	public GameObject m_hints_GO;
	Text m_hintsText;
	public GameObject m_gameLost;
	public Text m_chargerText;
	// Animator references
	public Animator m_animAchiev;
	public Animator m_animPause;
	public Animator m_animCurtain;
	public Animator m_animHUD_stars;
	public Animator m_animHUD_hints;
	public Animator m_animHUD_pauseBtn;
	public Animator m_animHUD_charger;

	// Audio status redlines
	public GameObject m_audioRedline;
	public GameObject m_musicRedline;
	// Categories references
	public GameObject m_catGeneral_GO;
	public GameObject m_catColored_GO;
	public GameObject m_catTimer_GO;
	public GameObject m_catBG_GO;
	public GameObject m_catSelected_GO;
	public GameObject m_starsHud_GO;
	public GameObject m_hudStar1_GO;
	public GameObject m_hudStar2_GO;
	public GameObject m_hudStar3_GO;
	public GameObject m_btnPause_GO;
	public GameObject m_btnMenuPause_GO;
	public GameObject m_btnReplayPause_GO;
	public Text m_txtLevelNum;
	public GameObject m_partyPaperFX_GO;
	public GameObject m_modeUnlock_Colored_GO;
	public GameObject m_modeUnlock_Timer_GO;
	public GameObject m_starFxAchiev_GO;
	public GameObject m_coinFxAchiev_GO;
	public GameObject m_glintFXScoreboard_GO;
	public GameObject m_btnResume_GO;
	public Animator m_animBlackscreen;
	public GameObject m_gameTitle_GO;
	// Rate the game references
	public GameObject m_rateGame_GO;
	public GameObject m_rateNoNetwork_GO;
	public Animator m_animRateGame;
	public Text m_txtRateHeader;
	public Text m_txtRateDesc;
	public GameRecorder m_gameRecorder;
	public Image m_ImgGameTitle;

	// Audio
	bool m_audioState = true;// audio player status switch
	bool m_musicState = true;// music player status switch

	public float INVOKE_BUTTON_DELAY = 0.25f; // To delay game scene invoke loading after tween animations

	public Text m_videoIAPHintsTitle;
	public Text m_videoIAPHintsFree;
	public Text m_videoIAPHintsBuy;

	public Text m_videoIAPChargeTitle;
	public Text m_videoIAPChargeFree;
	public Text m_videoIAPChargeBuy;

	/// <summary>
	/// Set by both scoreboards. Update uses it so the Android back key goes to the menu instead of
	/// pausing.
	/// </summary>
	public bool m_scoreBoardShown;

	/// <summary>
	/// Set just before any ad is shown so that the next OnApplicationPause call is swallowed
	/// instead of opening the pause menu.
	/// </summary>
	private bool m_triggeredByAds;

	/// <summary>
	/// Runs before Start. It fills the hint and charger counters and applies the stored audio
	/// switches, where 0 means off, starting the music only when music is on.
	/// </summary>
	void Awake()
	{
		m_gameProgressScript = GameObject.Find("GameProgress").GetComponent<GameProgress>();

		// Check if game has hints in Hud
		CheckForHints();
		CheckForCharger();

		// Check audio status
		if( m_gameProgressScript.GetSfxStatus() == 0 )	// is OFF
		{
			m_audioRedline.SetActive(true);
			AudioManagerIngame.Instance.SetSfxPlayerStatus(0);
		}
		// Check music status
		if( m_gameProgressScript.GetMusicStatus() == 0 )	// is OFF
		{
			m_musicRedline.SetActive(true);
			AudioManagerIngame.Instance.SetMusicPlayerStatus(0);
		}
		else
		{
			AudioManagerIngame.Instance.PlayMusic();
		}

	}

	// Use this for initialization
	void Start () 
	{
		AudioManagerIngame.Instance.PlayCurtainSlide();

		// Get GraphicRayCaster
		m_rayCaster = m_canvas.GetComponent<GraphicRaycaster>();

		// Check ScoreBoard stars progress and 
		SetHUDInfo();
		// The HUD totals, timer setup and rate-panel pruning run once per scene load, after the
		// raycaster has been fetched above.
		CheckForTImerLevel();
		CheckRateGameLevel();

		SetNewMonetisationText();
	}

	/// <summary>
	/// Android back-key handling closes the top-most open dialog in a fixed priority order: charger
	/// video, hint video, continue video, then the scoreboard, which goes to the menu; otherwise
	/// the pause state is toggled.
	/// </summary>
	void Update()
	{
		if( Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) )
		{
			// The charge and hint dialogs are tested before the continue dialog. Only the continue
			// dialog gets a null check, because a destroyed Unity object compares equal to null.
			if ( m_videoCharge_GO.activeSelf )
			{
				OnClickVideoChargeNo();
			}
			else if( m_videoHint_GO.activeSelf )
			{
				OnClickVideoHintNo();
			}
			else if( m_videoContinue_GO != null && m_videoContinue_GO.activeSelf ) // video continue dialog showing (destroyed after No)
			{
				OnClickVideoContinueNo();
			}
			else if( m_scoreBoardShown ) // scoreboard showing, back to menu
			{
				InvokeOnMenuClick();
			}
			else
			{
				InvokeOnPauseClick();
			}
		}
	}

	/// <summary>
	/// Copies the localized Hints/Charge, Free and Buy strings into the two monetisation panels
	/// once per scene.
	/// </summary>
	void SetNewMonetisationText()
	{
		m_videoIAPHintsTitle.text 	= LocalisationManager.Instance.m_strHints;
		m_videoIAPHintsFree.text 	= LocalisationManager.Instance.m_strFree;
		m_videoIAPHintsBuy.text 	= LocalisationManager.Instance.m_strBuy;

		m_videoIAPChargeTitle.text 	= LocalisationManager.Instance.m_strCharge;
		m_videoIAPChargeFree.text 	= LocalisationManager.Instance.m_strFree;
		m_videoIAPChargeBuy.text 	= LocalisationManager.Instance.m_strBuy;
	}

	void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable so the static plugin event never calls
		// into a disabled or destroyed instance.
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;
	}

	void OnDisable()
	{
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
	}

	/// <summary>
	/// A review-later value of 3 is at or above the cutoff of 2 that CheckRateGameLevel and
	/// CheckAskForReview use, so the rate prompt stops appearing.
	/// </summary>
	void askForReviewWillOpenMarketEvent()
	{
		m_gameProgressScript.SetReviewLater(3);
	}

	// Video continue
	public void ShowVideoCharge()
	{
		// Raising this flag on the Game script marks that a video dialog is open. It is cleared on
		// a finished ad or, with a delay, when the dialog is declined.
		m_gameScript.m_videoContinueShown = true;

		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);

		m_videoCharge_GO.SetActive(true);
		m_videoMsg3Txt_GO.SetActive(false);
		m_txtWatchVideoChargeDesc.text = LocalisationManager.Instance.m_strVideoCharge;
	}

	/// <summary>
	/// When no network is reported or the rewarded zone is not ready, the localized notice is shown
	/// and the dialog stays open for another try. Otherwise a rewarded video plays and its result
	/// decides between granting one charger and closing as if No was pressed.
	/// </summary>
	public void OnClickVideoChargeYes()
	{
		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);
		AudioManagerIngame.Instance.PlayBtnClick();

		if( !InternetChecker.m_isAvailable || !Advertisement.IsReady("rewardedVideoZone"))
		{
			m_videoMsg3Txt_GO.SetActive(true);
			m_videoMsg3Txt_GO.GetComponent<Text>().text = LocalisationManager.Instance.m_strNoNetworkAds;
			return;
		}
		
		m_videoMsg3Txt_GO.SetActive(false);
		// Show ads
		m_triggeredByAds = true;
		// The ad pauses or covers the app, so m_triggeredByAds is set first to keep
		// OnApplicationPause from opening the pause menu.
		Advertisement.Show("rewardedVideoZone", new ShowOptions
		                   {
			resultCallback = result => {
				string strResult = result.ToString();
				// Any ShowResult whose text is not "Finished", such as a skipped or failed video,
				// falls through to the failure path.
				if( strResult == "Finished")
				{
					VideoAdChargeFinishedSuccess();
				}
				else
				{
					VideoAdChargeFinishedFail();
				}
			}
		});

	}

	void VideoAdChargeFinishedSuccess()
	{
		// The flag is cleared at once here, unlike the No path, which delays it.
		m_gameScript.m_videoContinueShown = false;
		m_videoCharge_GO.SetActive(false);
		
		// Add charger
		m_gameProgressScript.AddBatteryChargerBy(1);	    
		
		// Update charger display
		UpdateChargerDisplay(m_gameProgressScript.GetBatteryCharger());
	}

	void VideoAdChargeFinishedFail()
	{
		OnClickVideoChargeNo();
	}
	
	/// <summary>
	/// Also the failure path of the charger ad. It closes the dialog, blocks taps for
	/// RAYCASTER_DELAY and clears the video flag 0.5 s later.
	/// </summary>
	public void OnClickVideoChargeNo()
	{
		// Enable raycaster
		AudioManagerIngame.Instance.PlayBtnClick();
		m_videoCharge_GO.SetActive(false);
		EnableRaycasterAfter(RAYCASTER_DELAY);
		// The flag stays set for half a second after the dialog closes.
		Invoke("InvokeVideoContinueFlagDisable", 0.5f);

	}

	/// <summary>
	/// Same flow as ShowVideoCharge, but for the hint dialog and its own message text.
	/// </summary>
	public void ShowVideoHint()
	{
		m_gameScript.m_videoContinueShown = true;

		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);

		m_videoHint_GO.SetActive(true);
		m_videoMsg2Txt_GO.SetActive(false);
		m_txtWatchVideoDesc.text = LocalisationManager.Instance.m_strVideoHints;
	}

	/// <summary>
	/// Mirrors OnClickVideoChargeYes. A finished video adds one hint, while any other result closes
	/// the dialog through OnClickVideoHintNo.
	/// </summary>
	public void OnClickVideoHintYes()
	{
		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);
		AudioManagerIngame.Instance.PlayBtnClick();

		if( !InternetChecker.m_isAvailable || !Advertisement.IsReady("rewardedVideoZone"))
		{
			m_videoMsg2Txt_GO.SetActive(true);
			m_videoMsg2Txt_GO.GetComponent<Text>().text = LocalisationManager.Instance.m_strNoNetworkAds;
			return;
		}
		
		m_videoMsg2Txt_GO.SetActive(false);
		// Show ads
		m_triggeredByAds = true;
		Advertisement.Show("rewardedVideoZone", new ShowOptions
		                   {
			resultCallback = result => {
				string strResult = result.ToString();
				if( strResult == "Finished")
				{
					VideoAdHintsFinishedSuccess();
				}
				else
				{
					VideoAdHintsFinishedFail();
				}
			}
		});
		
	}
	
	/// <summary>
	/// Grants one persistent hint and refreshes the HUD counter from the stored total, not from a
	/// local increment.
	/// </summary>
	void VideoAdHintsFinishedSuccess()
	{
		m_gameScript.m_videoContinueShown = false;
		m_videoHint_GO.SetActive(false);
		
		// Add hints
		m_gameProgressScript.AddHintsLeftBy(1);	    
		
		// Update hints display
		UpdateHintsDisplay(m_gameProgressScript.GetHintsLeft());
	}
	
	void VideoAdHintsFinishedFail()
	{
		OnClickVideoHintNo();
	}
	
	/// <summary>
	/// Also the failure path of the hint ad. The Game-side flag is cleared after 0.5 s via
	/// InvokeVideoContinueFlagDisable.
	/// </summary>
	public void OnClickVideoHintNo()
	{
		// Enable raycaster
		AudioManagerIngame.Instance.PlayBtnClick();
		m_videoHint_GO.SetActive(false);
		EnableRaycasterAfter(RAYCASTER_DELAY);
		Invoke("InvokeVideoContinueFlagDisable", 0.5f);
		
	}

	/// <summary>
	/// Invoked by name from both No handlers, so renaming it breaks those Invoke strings silently.
	/// </summary>
	private void InvokeVideoContinueFlagDisable()
	{
		m_gameScript.m_videoContinueShown = false;
	}

	/// <summary>
	/// Stores the losing enemy on the Game script and opens the continue dialog with a death
	/// message chosen by enemy type. TIMER has no case, so the message text is left unchanged for
	/// it.
	/// </summary>
	public void ShowVideoContinue( Game.ScoreBoard_Enemy enemy )
	{

		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);

		m_gameScript.m_lostEnemy = enemy;
		m_videoContinue_GO.SetActive(true);
		m_txtWatchVideo.text = LocalisationManager.Instance.m_strWatchVideo;

		AudioManagerIngame.Instance.PlayCageOpen();
		switch( enemy )
		{
			case Game.ScoreBoard_Enemy.INSULATOR:
			{
				m_videoContinueTxt.text = LocalisationManager.Instance.m_strDeathInsulator;
			}break;
			case Game.ScoreBoard_Enemy.LONE_CHARGE:
			{
				m_videoContinueTxt.text = LocalisationManager.Instance.m_strDeathLone;
			}break;
			case Game.ScoreBoard_Enemy.STRING:
			{
				m_videoContinueTxt.text = LocalisationManager.Instance.m_strDeathString;
			}break;
		}
	}

	/// <summary>
	/// References for the three video dialogs. Their message objects are toggled to show the
	/// no-network notice.
	/// </summary>
	public Text m_txtWatchVideoChargeDesc;
	public GameObject m_videoCharge_GO;
	public GameObject m_videoMsg3Txt_GO;
	public Text m_txtWatchVideoDesc;
	public GameObject m_videoHint_GO;
	public GameObject m_videoMsg2Txt_GO;
	public GameObject m_videoContinue_GO;
	public Animator m_animVideoContinue;
	public GameObject m_videoMsgTxt_GO;
	public Text m_txtWatchVideo;
	public Text m_videoContinueTxt;

	/// <summary>
	/// A finished video restores the recorded game state so play resumes. Any other result, or
	/// declining, ends the round through Game.GameLostVideoNoContinue.
	/// </summary>
	public void OnClickVideoContinueYes()
	{
		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);
		AudioManagerIngame.Instance.PlayBtnClick();
		
		// The dialog is kept open after this notice so the player can retry or decline.
		if( !InternetChecker.m_isAvailable || !Advertisement.IsReady("rewardedVideoZone"))
		{
			m_videoMsgTxt_GO.SetActive(true);
			m_videoMsgTxt_GO.GetComponent<Text>().text = LocalisationManager.Instance.m_strNoNetworkAds;
			return;
		}
		
		// Show ads
		m_triggeredByAds = true;
		Advertisement.Show("rewardedVideoZone", new ShowOptions
		{
			resultCallback = result => {
				string strResult = result.ToString();
				if( strResult == "Finished")
				{
					VideoAdFinishedSuccess();
				}
				else
				{
					VideoAdFinishedFail();
				}
			}
		});


	}

	/// <summary>
	/// RestoreRecordedGame runs before the flag is cleared and before RestoreBulbOpacity.
	/// </summary>
	void VideoAdFinishedSuccess()
	{
		m_gameRecorder.RestoreRecordedGame();
		m_gameScript.m_videoContinueShown = false;
		m_videoContinue_GO.SetActive(false);
		m_gameScript.RestoreBulbOpacity();
	}

	void VideoAdFinishedFail()
	{
		OnClickVideoContinueNo();
	}

	/// <summary>
	/// The dialog plays its "out" animation and is destroyed 0.25 s later, so it cannot be shown
	/// again in this scene. Update's null check covers the destroyed reference.
	/// </summary>
	public void OnClickVideoContinueNo()
	{
		// Enable raycaster
		AudioManagerIngame.Instance.PlayBtnClick();
		m_animVideoContinue.SetTrigger("out");
		Destroy(m_videoContinue_GO, 0.25f);
		EnableRaycasterAfter(RAYCASTER_DELAY);

		m_gameScript.GameLostVideoNoContinue();
	}

	/// <summary>
	/// Caches the hint label from the child named "Text"; UpdateHintsDisplay depends on this cache,
	/// so it must run first, which Awake ensures.
	/// </summary>
	void CheckForHints()
	{
		int hintsLeft = m_gameProgressScript.GetHintsLeft();

		m_hintsText = m_hints_GO.transform.FindChild("Text").GetComponent<Text>();

		UpdateHintsDisplay(hintsLeft);
	}

	/// <summary>
	/// Negative counts are shown as 0, for example -1 becomes "0".
	/// </summary>
	public void UpdateHintsDisplay( int hintsLeft )
	{
		if( hintsLeft < 0 )
		{
			hintsLeft = 0;
		}
		m_hintsText.text = hintsLeft.ToString();
	}

	/// <summary>
	/// Only makes the hint button non-interactive. AnimateHintsButton and DestroyHintsBtn are
	/// separate options for the same object.
	/// </summary>
	public void DisableHintsBtn()
	{
		Button hintsBtn = m_hints_GO.GetComponent<Button>();
		hintsBtn.interactable = false;
	}

	public void AnimateHintsButton( string strAnim )
	{
		Animator anim = m_hints_GO.GetComponent<Animator>();
		// The hint object may carry no Animator, in which case the trigger is silently skipped.
		if( null != anim )
		{
			anim.SetTrigger(strAnim);
		}
	}

	public void DestroyHintsBtn()
	{
		Destroy(m_hints_GO);
	}

	/// <summary>
	/// Reads the stored battery charger count in Awake and pushes it to the HUD, which may also
	/// re-enable the charger button.
	/// </summary>
	void CheckForCharger()
	{
		int voltsLeft = m_gameProgressScript.GetBatteryCharger();
		
		UpdateChargerDisplay(voltsLeft);
	}
	
	/// <summary>
	/// Any nonzero count enables the charger button. A zero count leaves the button's current
	/// interactable state as it is; disabling is left to DisableChargerBtn.
	/// </summary>
	public void UpdateChargerDisplay( int chargerLeft )
	{
		m_chargerText.text = chargerLeft.ToString();
		if( chargerLeft != 0 )
		{
			EnableChargerBtn();
		}
	}

	/// <summary>
	/// Both charger methods look up a direct canvas child named "charger" on every call, and
	/// Transform.FindChild returns null if it is missing.
	/// </summary>
	public void DisableChargerBtn()
	{
		GameObject chargerGO 	= m_canvas.transform.FindChild("charger").gameObject;
		Button btnCharger 		= chargerGO.GetComponent<Button>();
		btnCharger.interactable 	= false;
	}

	public void EnableChargerBtn()
	{
		GameObject chargerGO 	= m_canvas.transform.FindChild("charger").gameObject;
		Button btnCharger 		= chargerGO.GetComponent<Button>();
		btnCharger.interactable = true;
	}

	void CheckForTImerLevel()
	{
		// Objective 3 is the Timer mode. Only then is the timer HUD activated and m_timerText
		// cached, so UpdateTimerDisplay may be called only in timer levels.
		if( GameProgress.m_currentObjective == 3 )
		{
			m_timerGO = m_canvas.transform.FindChild("timer").gameObject;
			m_timerGO.SetActive(true);
			m_timerText = m_timerGO.transform.FindChild("Text").gameObject.GetComponent<Text>();
		}
	}

	public void UpdateTimerDisplay( int timeLeft, int totalTime )
	{
		m_timerText.text = timeLeft.ToString();
		// The cast makes this a float division. For example, 15 of 30 seconds gives 0.5, where
		// integer division would give 0.
		float lerp = (float)timeLeft / totalTime;
		m_timerFillerImage.fillAmount = lerp;
	}
	
	/// <summary>
	/// Fills the three header totals from persistent progress. The star HUD appears only for levels
	/// above 0, and in modes 2 and 3 its three star images get the red-and-blue fill sprite.
	/// </summary>
	void SetHUDInfo()
	{
		// Set Stars at left top corner
		int starsCollected = m_gameProgressScript.GetTotalStarsCollected();
		m_starsTotalHeader.text = starsCollected.ToString();
		// Set Trophies at left top corner
		int trophiesCollected = m_gameProgressScript.GetTotalTrophiesCollected();
		m_trophiesTotalHeader.text = trophiesCollected.ToString();
		m_coinsTotalHeader.text = m_gameProgressScript.GetTotalCoinsCollected().ToString();

		if (GameProgress.m_currentLevel > 0) 
		{
			m_starsHud_GO.SetActive(true);
			if( GameProgress.m_currentObjective > 1 )
			{
				string strStar = "StarHUD/redBlueStarFill";
				Sprite starFill = Resources.Load<Sprite>(strStar);
				
				Image img = m_hudStar1_GO.GetComponent<Image>();
				// overrideSprite swaps the displayed sprite without replacing the Image's assigned
				// sprite.
				img.overrideSprite = starFill;
				
				img = m_hudStar2_GO.GetComponent<Image>();
				img.overrideSprite = starFill;
				
				img = m_hudStar3_GO.GetComponent<Image>();
				img.overrideSprite = starFill;
			}
		}		
	}

	/// <summary>
	/// Turns on only the star matching the count, so calls are expected in order 1, 2, 3. Counts
	/// outside 1 to 3 change nothing.
	/// </summary>
	public void UpdateStarsHUD( int starsCollected )
	{
		if( starsCollected == 1 )
		{
			m_hudStar1_GO.SetActive(true);
		}
		else if( starsCollected == 2 )
		{
			m_hudStar2_GO.SetActive(true);
		}
		else if( starsCollected == 3 )
		{
			m_hudStar3_GO.SetActive(true);
		}
	}

	public void HideHUD()
	{
		// The star HUD stays inactive for levels of 0 or below, and the charger may be inactive
		// too, so those two triggers are sent only when their animators are active.
		if( m_animHUD_stars.isActiveAndEnabled ) 
		{
			m_animHUD_stars.SetTrigger("out");
		}
		m_animHUD_hints.SetTrigger("out");
		m_animHUD_pauseBtn.SetTrigger("out");

		if( m_animHUD_charger.isActiveAndEnabled ) 
		{
			m_animHUD_charger.SetTrigger("out");
		}
	}

	// Scoreboard Lost
	public void ShowScoreboardLost( int charge, int enemy)
	{
		// The charge argument selects the art set: -1 is time-up, 1 selects the first colour set,
		// and any other value selects the opposite colours. The enemy value is read through the
		// local ScoreBoard_Enemy order.
		m_scoreBoardShown = true;

		if (GameProgress.m_currentLevel > 0) 
		{
			m_txtLevelNum.text = "Level " + GameProgress.m_currentLevel.ToString();
		}
		else
		{
			m_txtLevelNum.gameObject.SetActive(false);
		}

		// The cage sound is skipped for a time-up loss.
		if ( ((int)ScoreBoard_Enemy.TIMER) != enemy )
		{
			AudioManagerIngame.Instance.PlayCageOpen();
		}

		// Any int outside 0 to 3 matches none of the branches below, leaving the lost image
		// unchanged.
		ScoreBoard_Enemy eEnemy = (ScoreBoard_Enemy)enemy;

		// Deactivate all objectives and btns
		m_btnObjectiveGeneral.SetActive(false);
		m_btnObjectiveColored.SetActive(false);
		m_btnObjectiveTimer.SetActive(false);
		m_btnNext.SetActive(false);
		m_catBG_GO.SetActive(false);
		m_catSelected_GO.SetActive(false);

		m_gameEnd.SetActive(true);
		m_gameLost.SetActive(true);

		m_glintFXScoreboard_GO.SetActive(false);

		m_animAchiev.SetTrigger("in");

		// Get sprite according to enemy
		Image img = m_gameLost.GetComponent<Image>();

		// Generate image name
		if ( charge == -1 )
		{
			// Time up
			if( ((int)ScoreBoard_Enemy.TIMER) == enemy )
			{
				// The time-up image is localized through a per-language resource folder. If charge
				// is -1 but the enemy is not TIMER, no sprite is set.
				string strImg = LocalisationManager.Instance.GetLanguageString() + "/Game/timeUp";
				img.sprite = Resources.Load<Sprite>(strImg);
			}

		}
		else if( charge == 1 )
		{
			// With charge 1, string and insulator losses use red-charge art, while a lone-charge
			// loss uses blue.
			if( eEnemy == ScoreBoard_Enemy.STRING )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/redChargeStringBreak");
			}
			else if( eEnemy == ScoreBoard_Enemy.INSULATOR )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/redChargeInsulator");
			}
			else if( eEnemy == ScoreBoard_Enemy.LONE_CHARGE )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/blueLoneCharge");
			}
		}
		else
		{
			// Any other charge value swaps the colours: blue for string and insulator, red for
			// lone charge.
			if( eEnemy == ScoreBoard_Enemy.STRING )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/blueChargeStringBreak");
			}
			else if( eEnemy == ScoreBoard_Enemy.INSULATOR )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/blueChargeInsulator");
			}
			else if( eEnemy == ScoreBoard_Enemy.LONE_CHARGE )
			{
				img.sprite = Resources.Load<Sprite>("GameLost/redLoneCharge");
			}
		}
	}


	// Scoreboard Win
	void InvokeScoreBoardWon()
	{

		// Runs two seconds after ShowScoreboardWon. It draws the stored progress bars, saves any
		// better result, updates totals and leaderboard, picks the played mode's tab, animates the
		// newly earned stars and may queue an ad.
		m_partyPaperFX_GO.SetActive(true);
		// Set Level Num
		if (GameProgress.m_currentLevel > 0) 
		{
			m_txtLevelNum.text = "Level " + GameProgress.m_currentLevel.ToString();
		}
		else
		{
			m_txtLevelNum.gameObject.SetActive(false);
		}

		int starsCollected 					= m_starsCollected;
		int currentLevel 					= GameProgress.m_currentLevel;
		int levelProgress					= m_gameProgressScript.GetLevelProgress(currentLevel);
		int currentObjective 				= GameProgress.m_currentObjective;
		// The best star count is read before any save so that SetCurrentObjectiveProgress draws
		// the old state and the reward animation grows it from there.
		int currentProgressObjective		= m_gameProgressScript.GetLevelProgressObjective( currentLevel, currentObjective );
		// Deactivate Buttons
		m_btnMenu.SetActive(false);

		// Set completion progress of current objective
		SetCurrentObjectiveProgress( currentLevel );

		// Calculate Stars to add
		if( starsCollected > currentProgressObjective )
		{
			// Saved only when this run beats the stored best. The save comes before the totals
			// update so that its trophy check sees the new value.
			m_gameProgressScript.SetLevelProgressObjective(currentLevel, currentObjective, starsCollected);
			
			// Update Total Coins , total Stars
			UpdateTotalStarsCoinsTrophyPlayerprefs(currentObjective, currentProgressObjective, starsCollected);
		}

		// Submit score to gameservice
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID",m_gameProgressScript.GetTotalStarsCollected(), string.Empty);

		// The game-end panel and its "in" animation appear only after the progress bars have been
		// set to the old state.
		m_gameEnd.SetActive(true);

		m_animAchiev.SetTrigger("in");

		// The one-shot unlock flag is cleared so the staggered unlock popup plays once. Otherwise
		// the Colored and Timer tabs are made clickable immediately.
		if( GameProgress.m_justUnlockedObjectives )
		{
			GameProgress.m_justUnlockedObjectives = false;
			StartCoroutine("ObjectivesButtonPopup");
		}
		else
		{
			Button btn 			= m_btnObjectiveColored.GetComponent<Button>();
			btn.interactable 	= true;

			btn 				= m_btnObjectiveTimer.GetComponent<Button>();
			btn.interactable 	= true;
		}

		// Objectives other than 1 to 3 select no tab and start no reward animation.
		switch( currentObjective )
		{
			case 1:
			{
				// General
				SelectCategoryGeneral();

				StartCoroutine( AnimateObjectivesReward( currentProgressObjective, starsCollected, m_objectiveGeneral, currentObjective ) );

				
			}break;
			case 2:
			{
				// Colored
				SelectCategoryColored();
				StartCoroutine( AnimateObjectivesReward( currentProgressObjective, starsCollected, m_objectiveColored, currentObjective ) );
				
			}break;
			case 3:
			{
				// Timer
				SelectCategoryTimer();
				StartCoroutine( AnimateObjectivesReward( currentProgressObjective, starsCollected, m_objectiveTimer, currentObjective ) );
			}break;
		}

		// Ads are considered only when the no-ads purchase value is 0, and one second later so the
		// scoreboard appears first.
		if( m_gameProgressScript.GetIAPNoAds() == 0 )
		{
			Invoke("TryShowAd", 1f);
		}
	}

	/// <summary>
	/// The count is raised before the test, so with a frequency of 3 the ad is tried on counts 3,
	/// 6, 9 and so on. A count is used up even when no ad is ready.
	/// </summary>
	void TryShowAd()
	{
		m_gameProgressScript.AddScoreboardShowCountBy(1);
		int showCount = m_gameProgressScript.GetScoreboardShowCount();
		if( showCount % SCOREBOARD_ADS_SHOW_FREQUENCY == 0 )
		{
			if( Advertisement.IsReady() ) // Show ads
			{
				m_triggeredByAds = true;
				Advertisement.Show();
			}
		}
	}

	/// <summary>
	/// Clears the three category highlights so the Select methods leave exactly one shown.
	/// </summary>
	void DeselectAllCategories()
	{
		m_catGeneral_GO.SetActive(false);
		m_catColored_GO.SetActive(false);
		m_catTimer_GO.SetActive(false);
	}

	void SelectCategoryGeneral()
	{
		DeselectAllCategories();
		m_catGeneral_GO.SetActive(true);
	}

	void SelectCategoryColored()
	{
		DeselectAllCategories();
		m_catColored_GO.SetActive(true);
	}

	void SelectCategoryTimer()
	{
		DeselectAllCategories();
		m_catTimer_GO.SetActive(true);
	}

	/// <summary>
	/// Round results captured by ShowScoreboardWon for the delayed InvokeScoreBoardWon.
	/// m_currentMode keeps the played mode while the objective tabs change the static objective.
	/// </summary>
	int m_starsCollected;
	int m_currentMode;
	int m_coinsToAdd;
	int m_coinsPrevious;

	public void ShowScoreboardWon( int starsCollected )
	{
		m_scoreBoardShown = true;
		m_currentMode = GameProgress.m_currentObjective;
		m_starsCollected = starsCollected;

		// The two-second delay lets the end-of-round gameplay finish before the scoreboard opens.
		// Invoke uses the method name as a string.
		Invoke("InvokeScoreBoardWon", 2f );
	}

	/// <summary>
	/// For each mode 1 to 3, draws the saved best star count for the level: bar fill is count/3 and
	/// reward markers light cumulatively.
	/// </summary>
	void SetCurrentObjectiveProgress( int currentLevel )
	{
		for( int i = 1; i <= 3; ++i )
		{
			GameObject objectiveGO = null;
			switch( i )
			{
				case 1:
				{
					objectiveGO = m_objectiveGeneral;
				}break;
				case 2:
				{
					objectiveGO = m_objectiveColored;
				}break;
				case 3:
				{
					objectiveGO = m_objectiveTimer;
				}break;
			}
			
			int currentProgressObjective		= m_gameProgressScript.GetLevelProgressObjective( currentLevel, i );
			
			// These child paths must exist under every objective panel. Transform.FindChild
			// returns null for a missing path, and .gameObject on it throws.
			GameObject reward_1_filledGO		= objectiveGO.transform.FindChild("reward_1/reward_1_filled").gameObject;
			GameObject reward_2_1_filledGO		= objectiveGO.transform.FindChild("reward_2/reward_2_1_filled").gameObject;
			GameObject reward_2_2_filledGO		= objectiveGO.transform.FindChild("reward_2/reward_2_2_filled").gameObject;
			GameObject reward_3_1_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_1_filled").gameObject;
			GameObject reward_3_2_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_2_filled").gameObject;
			GameObject reward_3_3_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_3_filled").gameObject;
			GameObject reward_progress			= objectiveGO.transform.FindChild("progress_bar/filler").gameObject;
			
			// Each star is a third of the bar, for example 2 stars give 0.66666. Clamp01 keeps
			// larger stored values at a full bar.
			float lerp   		= 0.33333f * currentProgressObjective;
			lerp 				= Mathf.Clamp01(lerp);

			reward_progress.GetComponent<Image>().fillAmount = lerp;
			
			// Markers are only switched on. A count of 0 or above 3 lights nothing, and anything
			// not set here keeps its scene state.
			switch( currentProgressObjective )
			{
				case 1:
				{
					reward_1_filledGO.SetActive(true);
				}break;
				case 2:
				{
					reward_1_filledGO.SetActive(true);
					reward_2_1_filledGO.SetActive(true);
					reward_2_2_filledGO.SetActive(true);
				}break;
				case 3:
				{
					reward_1_filledGO.SetActive(true);
					reward_2_1_filledGO.SetActive(true);
					reward_2_2_filledGO.SetActive(true);
					reward_3_1_filledGO.SetActive(true);
					reward_3_2_filledGO.SetActive(true);
					reward_3_3_filledGO.SetActive(true);
				}break;
				
			}
		}

	}


	/// <summary>
	/// Animates the bar from the old best to the new star count. Each time a segment completes it
	/// lights that star's markers and starts the coin payout coroutine for that star.
	/// </summary>
	IEnumerator AnimateObjectivesReward( int currentProgressObjective, int starsCollected, GameObject objectiveGO, int currentObjective )
	{
		objectiveGO.SetActive(true);

		GameObject reward_1_filledGO		= objectiveGO.transform.FindChild("reward_1/reward_1_filled").gameObject;
		GameObject reward_2_1_filledGO		= objectiveGO.transform.FindChild("reward_2/reward_2_1_filled").gameObject;
		GameObject reward_2_2_filledGO		= objectiveGO.transform.FindChild("reward_2/reward_2_2_filled").gameObject;
		GameObject reward_3_1_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_1_filled").gameObject;
		GameObject reward_3_2_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_2_filled").gameObject;
		GameObject reward_3_3_filledGO		= objectiveGO.transform.FindChild("reward_3/reward_3_3_filled").gameObject;
		GameObject reward_progress			= objectiveGO.transform.FindChild("progress_bar/filler").gameObject;

		// Scheduled before the early exit, so the rate prompt check runs even when no new star was
		// earned.
		Invoke("CheckAskForReview",0.5f);

		// No improvement means nothing to animate and no coins to pay.
		if( starsCollected <= currentProgressObjective )
		{
			yield break;
		}

		// progressMarker counts whole stars already shown; lastProgressDelta is the fraction of
		// the next segment drawn so far.
		float progressValue 		= currentProgressObjective;
		int progressMarker 			= currentProgressObjective;
		float lastProgressDelta 	= 0f;
		while( progressMarker < starsCollected )
		{
			lastProgressDelta += PROGRESS_BAR_SPEED;
			progressValue = progressMarker + lastProgressDelta;
			// The fill is the marker plus the partial segment in thirds, for example marker 1 with
			// delta 0.5 gives 0.5. fillAmount keeps its value within 0 to 1.
			reward_progress.GetComponent<Image>().fillAmount = 0.33333f * progressValue;
			// Crossing 1 completes a segment. The delta resets and the marker moves up, so each
			// newly earned star is paid exactly once.
			if( lastProgressDelta > 1f )
			{
				lastProgressDelta = 0f;
				progressMarker++;

				if (progressMarker == 1) 
				{
					reward_1_filledGO.SetActive (true);
				}
				if (progressMarker == 2) 
				{
					reward_2_1_filledGO.SetActive (true);
					reward_2_2_filledGO.SetActive (true);
				}
				if (progressMarker == 3) 
				{
					reward_3_1_filledGO.SetActive (true);
					reward_3_2_filledGO.SetActive (true);
					reward_3_3_filledGO.SetActive (true);
				}

				// Started as its own coroutine so coin payouts run in parallel with the remaining
				// bar animation.
				StartCoroutine(UpdateTotalCoinsStarsByObjective( currentObjective, progressMarker ) );

			}

			// With 0.05 per 0.02 s step, one star's segment takes about 0.4 s plus frame overhead.
			yield return new WaitForSeconds(0.02f);

		}

		// Deactivate starCoinFx
		StartCoroutine(DeactivateGOAfterDelay(m_starFxAchiev_GO, RAYCASTER_DELAY));

	}

	/// <summary>
	/// Keeps the rate panel only for mode 1, when review-later is below 2, and on level 5 or every
	/// third level after it. For example, levels 5, 8 and 11 keep it, while 6, 7 and 9 remove it.
	/// </summary>
	void CheckRateGameLevel()
	{
		// The panel is removed from the scene unless the mode is 1, the only mode in which
		// CheckAskForReview shows it.
		if( GameProgress.m_currentObjective != 1 )
		{
			Destroy(m_rateGame_GO);
			return;
		}
		
		// Values of 2 or more stop the prompt; the market event handler stores 3.
		int reviewLater = m_gameProgressScript.GetReviewLater();
		if(  reviewLater >= 2 )
		{
			// No more ask for review
			Destroy(m_rateGame_GO);
			return;
		}
		
		int firstReviewLevel = 5;
		int reviewAfterEveryLevelGap = 3;
		
		int currentLevel = GameProgress.m_currentLevel;
		
		if( currentLevel < firstReviewLevel )
		{
			Destroy(m_rateGame_GO);
			return;
		}
		
		if( currentLevel > firstReviewLevel )
		{
			// The gap check: at level 8, (8 - 5) % 3 is 0 and the panel stays, while at level 10
			// it is 2 and the panel is destroyed.
			if( ( ( currentLevel - firstReviewLevel ) % reviewAfterEveryLevelGap ) != 0 )
			{
				Destroy(m_rateGame_GO);
				return;
			}
		}

	}

	/// <summary>
	/// Invoked from AnimateObjectivesReward. It repeats the rules of CheckRateGameLevel and only
	/// fills and shows the panel on the same qualifying levels.
	/// </summary>
	void CheckAskForReview()
	{
		// It is invoked only game mode is General
		if( GameProgress.m_currentObjective != 1 )
		{
			return;
		}

		int reviewLater = m_gameProgressScript.GetReviewLater();
		if(  reviewLater >= 2 )
		{
			// No more ask for review
			return;
		}

		int firstReviewLevel = 5;
		int reviewAfterEveryLevelGap = 3;
		
		int currentLevel = GameProgress.m_currentLevel;

		if( currentLevel < firstReviewLevel )
		{
			return;
		}

		if( currentLevel == firstReviewLevel || ( ( currentLevel - firstReviewLevel ) % reviewAfterEveryLevelGap ) == 0 )
		{
			// The panel may already be destroyed by CheckRateGameLevel, and a destroyed Unity
			// object compares equal to null.
			if( null != m_rateGame_GO )
			{
				m_txtRateHeader.text 	= LocalisationManager.Instance.m_strRateHeader;
				m_txtRateDesc.text 		= LocalisationManager.Instance.m_strRateDesc;
				m_rateGame_GO.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Without a network the no-network notice is shown and the panel stays. Otherwise the Play
	/// Store review page is opened and the panel animates out and is destroyed.
	/// </summary>
	public void OnClickRateYes()
	{
		AudioManagerIngame.Instance.PlayBtnClick();
		if( !InternetChecker.m_isAvailable )
		{
			m_rateNoNetwork_GO.SetActive(true);
			return;
		}
		
		EtceteraAndroid.openReviewPageInPlayStore( false ); // Send to Play Store


		m_animRateGame.SetTrigger("out");
		Destroy(m_rateGame_GO, 0.25f);
	}

	/// <summary>
	/// Declining stores 1, which is below the cutoff of 2, so later qualifying levels still ask.
	/// </summary>
	public void OnClickRateNo()
	{
		AudioManagerIngame.Instance.PlayBtnClick();

		m_gameProgressScript.SetReviewLater(1);
		m_animRateGame.SetTrigger("out");
		Destroy(m_rateGame_GO, 0.25f);
	}

	/// <summary>
	/// Coroutine helper to hide an effect object once its animation time has passed.
	/// </summary>
	IEnumerator DeactivateGOAfterDelay( GameObject GO, float delay )
	{
		yield return new WaitForSeconds(delay);
		GO.SetActive(false);
	}

	/// <summary>
	/// True only when all three modes of the current level have their full 3 stars saved.
	/// </summary>
	bool CheckAllObjectivesCompleted()
	{
		int generalProgessObjective = m_gameProgressScript.GetLevelProgressObjective(GameProgress.m_currentLevel, 1);
		int coloredProgessObjective = m_gameProgressScript.GetLevelProgressObjective(GameProgress.m_currentLevel, 2);
		int timerProgessObjective 	= m_gameProgressScript.GetLevelProgressObjective(GameProgress.m_currentLevel, 3);
		
		if( generalProgessObjective == 3 && coloredProgessObjective == 3 && timerProgessObjective == 3 )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Adds one to the persistent star total for each star gained over the old best. For example, a
	/// best of 1 and a new result of 3 adds 2. A trophy is added when star 3 is reached and all
	/// three modes are complete.
	/// </summary>
	void UpdateTotalStarsCoinsTrophyPlayerprefs( int currentObjective, int currentProgressObjective, int starsCollected )
	{
		// Add playerpref total Stars
		int progressMarker 			= currentProgressObjective;
		while( progressMarker < starsCollected )
		{
			progressMarker++;
			// Coins are not added here; they are paid per star, with a one-second delay, in
			// UpdateTotalCoinsStarsByObjective.
			m_gameProgressScript.AddTotalStarsCollectedBy(1);
			
			// Check and add trophy if current objective is the last, and current level has player gets all 3 objectives stars.
			if( progressMarker == 3 && CheckAllObjectivesCompleted() )
			{
				m_gameProgressScript.AddTotalTrophiesCollectedBy(1);
			}
			
		}
		
		// PlayerPrefs.Save writes the updated totals to disk at once, rather than waiting for the
		// application to quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Turning the effect off and on again re-runs its enable, so it restarts even while it is
	/// still showing from the previous star.
	/// </summary>
	void StarCoinFxAchievementPanel()
	{
		m_starFxAchiev_GO.SetActive(false);
		m_starFxAchiev_GO.SetActive(true);
	}

	/// <summary>
	/// Plays the flying star and coin animation for the star just reached, plus the trophy
	/// animation on star 3 when the level is fully complete. After one second it pays the coins and
	/// refreshes the header totals.
	/// </summary>
	IEnumerator UpdateTotalCoinsStarsByObjective( int currentObjective, int progressMarker )
	{
		switch( progressMarker )
		{
			case 1:
			{
				StarCoinFxAchievementPanel();
				m_starsCoins_1.SetActive(true);
				m_starsCoins_1.GetComponent<Animator>().SetTrigger("move");
				StartCoroutine(DeactivateGOAfterDelay(m_starsCoins_1, 1f));
				AudioManagerIngame.Instance.PlayCoinReward();
			}break;
			case 2:
			{
				StarCoinFxAchievementPanel();
				m_starsCoins_2.SetActive(true);
				m_starsCoins_2.GetComponent<Animator>().SetTrigger("move");
				StartCoroutine(DeactivateGOAfterDelay(m_starsCoins_2, 1f));
				AudioManagerIngame.Instance.PlayCoinReward();
			}break;
			case 3:
			{
				StarCoinFxAchievementPanel();
				m_starsCoins_3.SetActive(true);
				m_starsCoins_3.GetComponent<Animator>().SetTrigger("move");
				StartCoroutine(DeactivateGOAfterDelay(m_starsCoins_3, 1f));
				AudioManagerIngame.Instance.PlayCoinReward();

				// The trophy itself was already counted in UpdateTotalStarsCoinsTrophyPlayerprefs;
				// this branch only plays its sound and animation.
				if( CheckAllObjectivesCompleted() )
				{
					AudioManagerIngame.Instance.PlayTrophyWin();
					m_trophy_anim.SetActive(true);
					m_trophy_anim.GetComponent<Animator>().SetTrigger("move");
					StartCoroutine(DeactivateGOAfterDelay(m_trophy_anim, 2f));
				}
			}break;
		}

		// Waits until the coin and star animation has had time to fly before the coins are added
		// and the header totals change.
		yield return new WaitForSeconds(1f);
		// Pays the coins for this star, for example 15 for star 2 in General. The star header is
		// refreshed from the saved total here.
		UpdateTotalCoinsBy( GetCoinsToAddBy( currentObjective, progressMarker ) );
		int totalStars =  m_gameProgressScript.GetTotalStarsCollected();
		m_starsTotalHeader.text = totalStars.ToString();
		// The trophy header changes only when the level is complete; the trophy count itself was
		// saved earlier.
		if( CheckAllObjectivesCompleted() )
		{
			int totalTrophies = m_gameProgressScript.GetTotalTrophiesCollected();
			m_trophiesTotalHeader.text = totalTrophies.ToString();

		}
	}

	/// <summary>
	/// Adds to the persistent coin total and shows the stored total afterwards.
	/// </summary>
	public void UpdateTotalCoinsBy( int coinsToAdd )
	{
		m_gameProgressScript.AddTotalCoinsCollectedBy(coinsToAdd);
		int totalCoinsCollected = m_gameProgressScript.GetTotalCoinsCollected();
		m_coinsTotalHeader.text = totalCoinsCollected.ToString();
	}

	/// <summary>
	/// Adds volts to the stored charger and refreshes the label and the button's interactable state
	/// through UpdateChargerDisplay.
	/// </summary>
	public void UpdateTotalChargerBy( int voltsToAdd )
	{
		m_gameProgressScript.AddBatteryChargerBy(voltsToAdd);
		int batteryCharger = m_gameProgressScript.GetBatteryCharger();
		
		UpdateChargerDisplay(batteryCharger);
	}

	/// <summary>
	/// Looks up the coin reward by mode (1 General, 2 Colored, 3 Timer) and star number 1 to 3.
	/// </summary>
	int GetCoinsToAddBy( int currentObjective, int progressMarker )
	{
		if( currentObjective == 1 )
		{
			if( progressMarker == 1 )
			{
				return COINS_GENERAL_STAR_1;
			}
			else if( progressMarker == 2 )
			{
				return COINS_GENERAL_STAR_2;
			}
			else if( progressMarker == 3 )
			{
				return COINS_GENERAL_STAR_3;
			}
		}
		
		if( currentObjective == 2 )
		{
			if( progressMarker == 1 )
			{
				return COINS_COLORED_STAR_1;
			}
			else if( progressMarker == 2 )
			{
				return COINS_COLORED_STAR_2;
			}
			else if( progressMarker == 3 )
			{
				return COINS_COLORED_STAR_3;
			}
		}
		
		if( currentObjective == 3 )
		{
			if( progressMarker == 1 )
			{
				return COINS_TIMER_STAR_1;
			}
			else if( progressMarker == 2 )
			{
				return COINS_TIMER_STAR_2;
			}
			else if( progressMarker == 3 )
			{
				return COINS_TIMER_STAR_3;
			}
		}
		
		// Any other mode and star combination pays 100 coins.
		return 100;
	}

	/// <summary>
	/// Unlocks the Colored tab and then, 0.5 s later, the Timer tab, each with its unlock badge, a
	/// click sound and a wobble.
	/// </summary>
	IEnumerator ObjectivesButtonPopup()
	{
		yield return new WaitForSeconds(0.5f);

		Button btn 			= m_btnObjectiveColored.GetComponent<Button>();
		btn.interactable 	= true;
		
		m_modeUnlock_Colored_GO.SetActive(true);
		AudioManagerIngame.Instance.PlayBtnClick();
		StartCoroutine(WobbleButton(m_btnObjectiveColored));
		
		yield return new WaitForSeconds(0.5f);
		
		btn 				= m_btnObjectiveTimer.GetComponent<Button>();
		btn.interactable 	= true;
		
		m_modeUnlock_Timer_GO.SetActive(true);
		AudioManagerIngame.Instance.PlayBtnClick();
		StartCoroutine(WobbleButton(m_btnObjectiveTimer));
	}

	/// <summary>
	/// Hides the three objective panels so only the chosen one is shown afterwards.
	/// </summary>
	void HideAllObjectives()
	{
		m_objectiveGeneral.SetActive(false);
		m_objectiveColored.SetActive(false);
		m_objectiveTimer.SetActive(false);
	}

	/// <summary>
	/// Replay is shown when the chosen tab is the mode just played, as stored in m_currentMode. Any
	/// other mode shows Play.
	/// </summary>
	void SelectPlayOrReplayBtn()
	{
		m_btnPlay.SetActive(false);
		m_btnReplay.SetActive(false);
		
		if( m_currentMode != GameProgress.m_currentObjective )
		{
			m_btnPlay.SetActive(true);
		}
		else
		{
			m_btnReplay.SetActive(true);
		}
	}

	/// <summary>
	/// Switching tabs changes the static GameProgress.m_currentObjective, which decides the mode
	/// the next game loads with.
	/// </summary>
	public void OnClickObjectiveGeneral()
	{
		AudioManagerIngame.Instance.PlayBtnClick();

		HideAllObjectives();
		m_objectiveGeneral.SetActive(true);
		GameProgress.m_currentObjective = 1;
		
		SelectCategoryGeneral();
		
		SelectPlayOrReplayBtn();
	}

	public void OnClickObjectiveColored()
	{
		AudioManagerIngame.Instance.PlayBtnClick();

		HideAllObjectives();
		m_objectiveColored.SetActive(true);
		GameProgress.m_currentObjective = 2;
		
		SelectCategoryColored();
		
		SelectPlayOrReplayBtn();
	}

	public void OnClickObjectiveTimer()
	{
		AudioManagerIngame.Instance.PlayBtnClick();

		HideAllObjectives();
		m_objectiveTimer.SetActive(true);
		GameProgress.m_currentObjective = 3;
		
		SelectCategoryTimer();
		
		SelectPlayOrReplayBtn();
	}

	/// <summary>
	/// Play and Replay share the same delayed loader; only the wobbled button differs.
	/// </summary>
	public void OnClickScoreboardPlay()
	{
		ClickCommonAction(m_btnPlay);

		Invoke("InvokeOnClickScoreboardPlay", INVOKE_BUTTON_DELAY);
	}

	public void OnClickScoreboardReplay()
	{
		ClickCommonAction(m_btnReplay);

		Invoke("InvokeOnClickScoreboardPlay", INVOKE_BUTTON_DELAY);
	}

	/// <summary>
	/// When a level is being played, builds the level key from the level number and the objective
	/// capped at 2. For example, level 7 in Timer mode gives "7_2".
	/// </summary>
	void InvokeOnClickScoreboardPlay()
	{
		// Set level
		int currentLevelPlaying = m_gameProgressScript.GetLevelPlaying();
		if( currentLevelPlaying > 0 )
		{
			// Objectives 2 and 3 both map to the "_2" layout.
			int currentObjective = Mathf.Min(GameProgress.m_currentObjective, 2);
			string strLevelPlaying = GameProgress.m_currentLevel.ToString() + "_" + currentObjective.ToString();
			Game.m_strLevelToPlay = strLevelPlaying;
		}
		
		// Music fades, the curtain slides in, and the scene loads one second later so the curtain
		// covers the switch.
		StartCoroutine(AudioManagerIngame.Instance.FadeOutMusic());
		AudioManagerIngame.Instance.PlayCurtainSlide();
		m_animCurtain.SetTrigger("in");
		Invoke("InvokeGame", 1f);
	}

	/// <summary>
	/// Application.LoadLevel replaces the current scene, so this object and its pending Invokes end
	/// with it.
	/// </summary>
	void InvokeGame()
	{
		Application.LoadLevel("game");
	}
	
	/// <summary>
	/// Wobbles whichever of the resume or pause buttons is visible, then toggles at once without
	/// the usual Invoke delay.
	/// </summary>
	public void OnPauseClick()
	{
		if( m_gamePaused )
		{
			ClickCommonAction(m_btnResume_GO);
		}
		else
		{
			ClickCommonAction( m_btnPause_GO );
		}
		
		InvokeOnPauseClick();
	}

	/// <summary>
	/// Shared toggle for the pause button and the Android back key. When not paused it opens the
	/// pause panel and blackscreen; otherwise it resumes.
	/// </summary>
	void InvokeOnPauseClick()
	{
		if( m_gamePaused )
		{
			OnResumeClick();
		}
		else
		{
			m_gamePaused = true;
			m_animPause.SetTrigger("in");
			m_animBlackscreen.SetTrigger("in");
		}
	}
	
	/// <summary>
	/// Clears the flag and plays the "out" animations; it does not deactivate m_pause.
	/// </summary>
	public void OnResumeClick()
	{
		m_gamePaused = false;
		m_animPause.SetTrigger("out");
		m_animBlackscreen.SetTrigger("out");
	}
	
	public void OnReplayClick()
	{
		ClickCommonAction( m_btnReplayPause_GO );
		Invoke("RestartGame", INVOKE_BUTTON_DELAY);
	}

	/// <summary>
	/// For level -1 the restart asks the next game to start with hints. The "game" scene is
	/// reloaded after the curtain.
	/// </summary>
	public void RestartGame()
	{
		m_animPause.SetTrigger("out");
		// GameProgress.m_startWithHints is static, so the flag survives the scene reload.
		if( GameProgress.m_currentLevel == -1 )
		{
			GameProgress.m_startWithHints = true;
		}
		
		StartCoroutine(AudioManagerIngame.Instance.FadeOutMusic());
		AudioManagerIngame.Instance.PlayCurtainSlide();
		m_animCurtain.SetTrigger("in");
		Invoke("InvokeGame", 1f);
	}
	
	public void OnMenuClick()
	{
		ClickCommonAction(m_btnMenuPause_GO);
		Invoke("InvokeOnMenuClick",INVOKE_BUTTON_DELAY);
	}

	/// <summary>
	/// Before loading the menu, shows the game title with a localized logo, behind the curtain.
	/// </summary>
	void InvokeOnMenuClick()
	{
		m_gameTitle_GO.SetActive(true);
		
		StartCoroutine(AudioManagerIngame.Instance.FadeOutMusic());
		AudioManagerIngame.Instance.PlayCurtainSlide();
		m_animCurtain.SetTrigger("in");
		Invoke("InvokeMenu", 1f);

		// Only these four languages have their own logo; every other language falls back to the
		// English logo.
		string strImg = "English/Game/logo";
		string strLang = LocalisationManager.Instance.GetLanguageString();
		if( strLang == "Russian" || strLang == "Japanese" || strLang == "Chinese_Simplified" || strLang == "Spanish" )
		{
			strImg = strLang + "/Game/logo";
		}
		m_ImgGameTitle.sprite = Resources.Load<Sprite>(strImg);
	}

	void InvokeMenu()
	{
		Application.LoadLevel("menu");
	}
	
	/// <summary>
	/// Flips the stored sound-effects switch with 1 - state, so 1 becomes 0 and 0 becomes 1. It
	/// then shows the red line when off and applies the value to the player.
	/// </summary>
	public void OnAudioClick()
	{
		int audioState = m_gameProgressScript.GetSfxStatus();
		audioState = 1 - audioState;
		if( audioState == 0 )
		{
			m_audioRedline.SetActive(true);
		}
		else
		{
			m_audioRedline.SetActive(false);
		}
		
		m_gameProgressScript.SetSfxStatus(audioState);
		AudioManagerIngame.Instance.SetSfxPlayerStatus(audioState);
	}
	
	/// <summary>
	/// Flips the stored music switch the same way. Music is restarted explicitly when turning it
	/// back on, since only the player status is changed otherwise.
	/// </summary>
	public void OnMusicClick()
	{
		int musicState = m_gameProgressScript.GetMusicStatus();
		musicState = 1 - musicState;
		
		m_gameProgressScript.SetMusicStatus(musicState);
		AudioManagerIngame.Instance.SetMusicPlayerStatus(musicState);
		
		if( musicState == 0 )
		{
			m_musicRedline.SetActive(true);
		}
		else
		{
			m_musicRedline.SetActive(false);
			AudioManagerIngame.Instance.PlayMusic();
		}
	}

	/// <summary>
	/// A coroutine: callers must start it with StartCoroutine for the two-second wait and the call
	/// to run.
	/// </summary>
	public IEnumerator OnClickNextLeveDelayed()
	{
		yield return new WaitForSeconds(2f);
		OnClickNextLevel();
	}

	public void OnScoreboardMenuClick()
	{
		ClickCommonAction(m_btnMenu);

		Invoke("InvokeOnMenuClick", INVOKE_BUTTON_DELAY );
	}

	public void OnClickNextLevel()
	{
		ClickCommonAction(m_btnNext);

		Invoke("InvokeOnClickNextLevel", INVOKE_BUTTON_DELAY );
	}

	/// <summary>
	/// The next level is reached through the menu scene; the static bFromGame flag tells that scene
	/// the load came from a finished game.
	/// </summary>
	void InvokeOnClickNextLevel()
	{
		GameProgress.bFromGame = true;
		StartCoroutine(AudioManagerIngame.Instance.FadeOutMusic());
		AudioManagerIngame.Instance.PlayCurtainSlide();
		m_animCurtain.SetTrigger("in");
		Invoke("InvokeMenu", 1f);
	}

	void DisablePause()
	{
		m_pause.SetActive(false);
	}

	/// <summary>
	/// Hides the pause panel by deactivating it once the delay has passed, through a named Invoke.
	/// </summary>
	void DisablePauseAfter( float delay )
	{
		Invoke("DisablePause", delay);
	}

	void EnableRaycaster()
	{
		m_rayCaster.enabled = true;
	}

	/// <summary>
	/// Disables UI raycasts now and re-enables them after the delay. Each call schedules its own
	/// re-enable, and an earlier pending one is not cancelled.
	/// </summary>
	void EnableRaycasterAfter( float enableDelay )
	{
		m_rayCaster.enabled = false;
		Invoke("EnableRaycaster", enableDelay);
	}

	/// <summary>
	/// Common click feedback: a click sound, a RAYCASTER_DELAY input block and a wobble. For the
	/// Next button the sound is skipped when the current level is 0 or below.
	/// </summary>
	public void ClickCommonAction(GameObject btn)
	{
		bool isPlayingSound = true;
		if( btn == m_btnNext )
		{
			if( GameProgress.m_currentLevel <= 0 )
			{
				isPlayingSound = false;
			}
		}
		
		if( isPlayingSound )
		{
			AudioManagerIngame.Instance.PlayBtnClick();
		}
		// Enable raycaster
		EnableRaycasterAfter(RAYCASTER_DELAY);
		StartCoroutine(WobbleButton( btn ));
	}

	/// <summary>
	/// Squashes the button toward +0.13 x and -0.13 y scale over half of INVOKE_BUTTON_DELAY, then
	/// back over the other half. With the default 0.25 s, each half takes 0.125 s.
	/// </summary>
	IEnumerator WobbleButton( GameObject btn )
	{
		RectTransform rect 	= btn.GetComponent<RectTransform>();
		Vector3 startScale = rect.localScale;
		Vector3 endScale = startScale + new Vector3(0.13f, -0.13f, 0f);
		
		float elapsedTime = 0f;

		// Tying the wobble length to INVOKE_BUTTON_DELAY makes it end just as the delayed action
		// fires.
		float halfTime = INVOKE_BUTTON_DELAY * 0.5f;

		float lerp;

		// The exact float comparison ends the loop because elapsedTime is clamped to exactly
		// halfTime on the last frame. A halfTime of 0 skips the loop.
		while (elapsedTime != halfTime)
		{
			elapsedTime += Time.deltaTime;
			
			if (elapsedTime >= halfTime)
			{
				elapsedTime = halfTime;
			}

			lerp = elapsedTime / halfTime;

			rect.localScale = Vector3.Lerp(startScale, endScale, lerp);
			
			yield return null;
		}

		elapsedTime = 0f;
		// Same clamped timing for the return half, interpolating from the squashed scale back to
		// the start.
		while (elapsedTime != halfTime)
		{
			elapsedTime += Time.deltaTime;
			
			if (elapsedTime >= halfTime)
			{
				elapsedTime = halfTime;
			}
			lerp = elapsedTime / halfTime;
			
			rect.localScale = Vector3.Lerp(endScale, startScale, lerp);
			
			yield return null;
		}

		// Forces the exact starting scale at the end.
		rect.localScale = startScale;
	}

	/// <summary>
	/// An app pause opens the pause menu unless the game is already paused. The first call after an
	/// ad is swallowed and clears the ad flag.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if( m_triggeredByAds )
		{
			m_triggeredByAds = false;
			return;
		}

		Debug.Log( "OnApplicationPause() : " + pause );
		// Only the pause event acts; resuming the application leaves the pause menu open for the
		// player to dismiss.
		if( pause && !m_gamePaused )
		{
			m_gamePaused = true;
			m_animPause.SetTrigger("in");
			m_animBlackscreen.SetTrigger("in");
		}
	}

}
