/*
 * Runs the main menu scene as a set of pages, with m_pageType recording which screen is showing.
 * Button handlers, the Android back key in Update and the back buttons all switch on that value to
 * choose the next transition. Most buttons go through ClickCommonAction, which plays a click,
 * wobbles the button and blocks canvas raycasts, and then run their real work through a name-based
 * Invoke after INVOKE_BUTTON_DELAY. Progress, audio, language and unlock data are read from and
 * written to the GameProgress component found in Awake. The chosen location, level and objective
 * are copied into GameProgress and Game statics just before the game scene loads. Level set
 * purchases run in two steps: CheckUnlockSetWithCoins stores the pending set, level and cost, and
 * UnlockLevelSet later spends the coins and unlocks the next level button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Coin prices for level sets 1 to 7, chosen in OnClickLevelSet; a set outside that range falls
    /// back to 100000.
    /// </summary>
    private const int SET_1_COINS = 1000;
    private const int SET_2_COINS = 2100;
    private const int SET_3_COINS = 3500;
    private const int SET_4_COINS = 5000;
    private const int SET_5_COINS = 5500;
    private const int SET_6_COINS = 6200;
    private const int SET_7_COINS = 6800;
    /// <summary>
    /// Global level numbers are (location - 1) * 15 + button, so button 5 in location 2 is level
    /// 20. The reverse mapping uses modulo 15, with 0 turned into 15.
    /// </summary>
    private const int LEVELS_PER_LOCATION = 15;
    /// <summary>
    /// Seconds that canvas input stays blocked after a click. It is longer than
    /// INVOKE_BUTTON_DELAY, so the delayed handler has already run before another click can land.
    /// </summary>
    private const float RAYCASTER_DELAY = 0.6f;

    public enum PAGE_TYPE {MAIN, LOCATION_SELECTION, LEVEL_SELECTION, SETTINGS, STORE, CREDITS, RESET, RESTORE, OBJECTIVE_SELECTION, MONET};
    /// <summary>
    /// Current screen. Update's back-key switch, OnBackClick and OnBackSettingsClick choose their
    /// action from it, so every transition must set it.
    /// </summary>
    public PAGE_TYPE m_pageType;

    public Canvas m_canvas;
	public GameObject m_location1;
	public GameObject m_location2;
    public GameObject m_location3;
    public GameObject m_location4;
	public GameObject m_levelSelection;
    public GameObject m_levelMarker;
    public GameObject m_objectiveSelection;
    public GameObject m_objectiveGeneral;
    public GameObject m_objectiveColored;
	public GameObject m_objectiveTimer;
    public GameObject m_btnPlay;
    public GameObject m_btnColored;
    public GameObject m_btnTimer;
    public GameObject m_audioRedline;
    public GameObject m_musicRedline;
    public GameObject m_store;
    GraphicRaycaster m_rayCaster;
	/// <summary>
	/// 1-based location whose levels are showing; it indexes m_levelContent_GO and m_locContentX
	/// after subtracting one.
	/// </summary>
	int m_locationSelected;
	/// <summary>
	/// 1-based level number counted across all locations, built in OnLevelClicked from the location
	/// and button.
	/// </summary>
	int m_levelSelected; // Global
    /// <summary>
    /// 1 general, 2 colored, 3 timer, as set by the three objective click handlers and reset to 1
    /// on each level click.
    /// </summary>
    int m_objectiveSelected;
    GameProgress m_gameProgressScript;
    UnlockManager m_unlockManagerScript;
    public Animator m_animBottomPan;
    public Animator m_animAchPan;
    public Animator m_animLocBottomPan;
    public Animator m_animLocSelect;
    public Animator m_animLevelSelection;
    public Animator m_animSettings;
    public Animator m_animObjectives;
    public Animator m_animCurtain;
    public Animator m_animBackSettings;
    public Animator m_animStore;

    public GameObject m_achievements_GO;
	public GameObject[] m_levelContent_GO = new GameObject[4];
    public GameObject[] m_levelTIles_GO = new GameObject[4];
    public GameObject m_level_A1_GO;
    public GameObject m_level_B1_GO;
	public GameObject m_resetSuccess_GO;
    public GameObject m_locContent_GO;
    public GameObject m_catGeneral_GO;
    public GameObject m_catColored_GO;
    public GameObject m_catTimer_GO;
    public GameObject m_BG_GO;
    public GameObject m_btnPlayMain_GO;
    public GameObject m_btnSettingsMain_GO;
    public GameObject m_btnCredits_GO;
    public GameObject m_btnReset_GO;
    public GameObject m_btnResetYes_GO;
    public GameObject m_btnResetNo_GO;
    public GameObject m_btnRestore_GO;
    public GameObject m_btnRestoreYes_GO;
    public GameObject m_btnRestoreNo_GO;
    public GameObject m_btnBackLocation_GO;
    public GameObject m_btnBackSettings_GO;
    public GameObject m_btnStore_GO;
	public GameObject m_store_GO;
    public ChargeMenu m_redChargeScript;
    public ChargeMenu m_blueChargeScript;
	public GameObject[] m_loc_dot = new GameObject[6];
    /// <summary>
    /// Delay before a button's real action runs; WobbleButton also uses it, spending half on the
    /// stretch and half on the return.
    /// </summary>
    public float INVOKE_BUTTON_DELAY = 0.25f;
    
    // UNLOCK VARS
    public int m_setForUnlock;
    /// <summary>
    /// Pending purchase written by CheckUnlockSetWithCoins and read by UnlockLevelSet; the values
    /// stay from the last successful check until the next one.
    /// </summary>
    public int m_levelForUnlock;
    public int m_coinsForUnlock;

    public Text m_txtLevelNum;
    public Text m_txtObjective;
    public Text m_txtTitleSettings;
    private string m_strObjGeneral = "Collect 3 golden stars";
    private string m_strObjColored = "Collect 3 colored stars";
    private string m_strObjTimer = "Collect all stars in time";
    private string m_strTitleSettings_settings = "Settings";
    private string m_strTitleSettings_credits = "Credits";
    private string m_strTitleSettings_reset = "Reset";
    // INITIAL POSITIONS
	private float[] m_loc_dot_pos = new float[] {3900, 2700, 1200, -380 ,-2000, -3600};
	/// <summary>
	/// Descending x thresholds of the location scroller, one per page dot; CheckLocationForDots
	/// picks the highest index whose threshold is at or above the content x.
	/// </summary>
	private float[] m_locContentX = new float[] {3888, 2332, 785, -777};

    public StoreScreen m_storeScreenScript;
    public GameObject m_bulbGUIFX_GO;
    public Animator m_animBlackscreen;

    public GameObject m_loading;
    public GameObject m_loadingTips;
    public Tips m_tipsScript;
    public Text m_tipsTxt;

    public GameObject[] m_locUI_FX_GO = new GameObject[7];
    public GameObject m_starObjectives_fx;
    public GameObject m_btnObjBack_GO;
    public GameObject m_btnExit_GO;

    public GameObject[] m_listFlags = new GameObject[7];
	/// <summary>
	/// Language names shown beside the flag, in the same index order as m_listFlags; indexes 0 to 6
	/// are the range the language arrows allow.
	/// </summary>
	private string[] m_listStrLanguage = new string[] { "Language", "Sprache", "Langue", "Idioma", "Язык", "言語", "语言" };
    /// <summary>
    /// Language being previewed in settings; it is written to GameProgress only when settings close
    /// in InvokeHideSettings.
    /// </summary>
    private int m_languageSelected;
    public Text m_txtLanguage;

    public IAP m_IAP;
    public GameObject m_btnMonet_GO;
    public GameObject m_monet_GO;
    public Animator m_animMonet;
    public GameObject m_GPGMain_GO;
    /// <summary>
    /// Index into m_loc_dot of the dot currently switched on; starts at 0.
    /// </summary>
    private int m_activeDot;
    public GameObject m_levTut2_GO;

    public GameObject m_btnStarterPack_GO;
    public GameObject m_starterPackPopup_GO;
    /// <summary>
    /// Lets the back key close the starter pack popup before any page navigation.
    /// </summary>
    private bool m_starterPackPopupVisible = false;

    /// <summary>
    /// Name-based Invoke: renaming SetLocUIFX_ON breaks this silently at run time, and the same
    /// holds for every Invoke string in this class.
    /// </summary>
    public void InvokeLocUIFX_ON(float delay)
    {        
        Invoke("SetLocUIFX_ON", delay);
    }
    void SetLocUIFX_ON()
	{
        foreach (GameObject go in m_locUI_FX_GO)
        {
            go.SetActive(true); 
        }
    }
    public void SetLocUIFX_OFF()
    {
        foreach (GameObject go in m_locUI_FX_GO)
        {
            go.SetActive(false);
        }
    }

    void Awake()
    {
        // GameObject.Find works by name, so both objects must exist and be active in the menu
        // scene, or GetComponent is reached on null and throws.
        m_gameProgressScript = GameObject.Find("GameProgress").GetComponent<GameProgress>();
        m_unlockManagerScript = GameObject.Find("UnlockManager").GetComponent<UnlockManager>();

        // Only one touch is handled, so two fingers cannot press two menu buttons at once.
        Input.multiTouchEnabled = false;
    }

    // Use this for initialization
    void Start () 
	{
        // The curtain sound plays on every entry to the menu, whichever page is then shown.
        AudioManagerMenu.Instance.PlayCurtainSlide();
        m_pageType = PAGE_TYPE.MAIN;
		m_rayCaster = m_canvas.GetComponent<GraphicRaycaster>();
        SetAchievementValues();
        m_unlockManagerScript.CheckUnlockAll();

        // Coming back from the game opens location selection when a new location was just
        // unlocked, and otherwise the level selection for GameProgress.m_currentLocation. A fresh
        // start shows the main page.
        if (GameProgress.bFromGame)
        {
            // Cleared at once, so a later return to the menu without playing starts on the main
            // page.
            GameProgress.bFromGame = false;

            if (m_gameProgressScript.GetNewLocationUnlocked() == 1)
            {
                ShowLocationSelection();
            }
            else
            {
                DisableBG();
                ShowLevelSelection();
            }
        }
        else
        {
            ShowMenu();
        }

        // A saved 0 means muted: the red line icon is shown and the player is muted before
        // anything plays. Music only starts when it is not muted.
        if (m_gameProgressScript.GetSfxStatus() == 0)
        {
            m_audioRedline.SetActive(true);
            AudioManagerMenu.Instance.SetSfxPlayerStatus(0);
        }
        if (m_gameProgressScript.GetMusicStatus() == 0)
        {
            m_musicRedline.SetActive(true);
            AudioManagerMenu.Instance.SetMusicPlayerStatus(0);
        }
        else
        {
            AudioManagerMenu.Instance.PlayMusic();
        }

        // Applies the saved language to flag, label and localised texts; m_languageSelected is set
        // separately, in OnSettingsClick.
        SetLanguage(m_gameProgressScript.GetLanguage());

        Debug.Log("UADS supported ? " + Advertisement.isSupported);

        // Ads are initialised only where the ads library reports support; the second argument
        // false turns test mode off.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
		// Android back key, handled in priority order: memento screen, spin wheel, popup window
		// and starter pack popup first, then the current page's own back action.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp (KeyCode.Escape))     // Android Only
		{
            if (MementoManager.Instance.m_isVisible)
            {
                MementoManager.Instance.OnClickBackMementoScreen_2();
            }
            else if (SpinsManager.Instance.m_spinWheelShown)
            {
                // While the wheel is spinning, the back key does nothing.
                if (!SpinsManager.Instance.m_wheelSpinning)
                SpinsManager.Instance.InvokeOnClickSpinCance();
            }
            else if (PopupWindow.Instance.m_isVisible)
			{
				StartCoroutine(PopupWindow.Instance.HidePopup());
			}
            else if (m_starterPackPopupVisible)
            {
                OnClickStarterPackClose();
            }
            else
            {
                switch (m_pageType)
                {
                    case PAGE_TYPE.MAIN:
                        // On the main page, back opens popup 8, the same one OnClickExit shows.
                        StartCoroutine(PopupWindow.Instance.ShowPopup(8));
                        break;
                    case PAGE_TYPE.CREDITS:
                        OnCreditsClickCancel();
                        break;
                    case PAGE_TYPE.LEVEL_SELECTION:
                        OnBackLevelSelectionClick();
                        break;
                    case PAGE_TYPE.LOCATION_SELECTION:
                        OnBackLocationClick();
                        break;
                    case PAGE_TYPE.RESET:
                        OnResetClickCancel();
                        break;
                    case PAGE_TYPE.SETTINGS:
                        InvokeHideSettings();
                        break;
                    case PAGE_TYPE.STORE:
                        InvokeHideStore();
                        break;
                    case PAGE_TYPE.OBJECTIVE_SELECTION:
                        OnObjectivesCancelled();
                        break;
                    case PAGE_TYPE.MONET:
                        InvokeHideMonet();
                        break;
                    case PAGE_TYPE.RESTORE:
                        OnRestoreClickCancel();
                        break;
                }
            }
        }

        // Page dots are recomputed every third frame rather than every frame.
        if (Time.frameCount % 3 == 0)
        {
            CheckLocationForDots();
        }

        // While levels are shown, each location's tile strip follows its scrolled content at a
        // slower rate, mapping content y linearly from [oldRangeMin, oldRangeMax] to [newRangeMin,
        // newRangeMax].
        if (m_pageType == PAGE_TYPE.LEVEL_SELECTION)
        {
            for (int i = 0; i < 4; i ++)
            {
                float oldRangeMin, oldRangeMax, newRangeMin, newRangeMax;

                if (i == 0)
                {
                    // Location 1 uses a taller range. Example for location 1: yPos 0 gives (-1595
                    // / -4872) * (0 - 2436) - 405 ≈ -1202.5, so offsetMax.y becomes 1202.5. yPos
                    // 2436 gives 405, and yPos -2436 gives 2000.
                    oldRangeMin = 2436f; oldRangeMax = -2436f; newRangeMin = -405f; newRangeMax = -2000f;
                }
                else
                {
                    oldRangeMin = 2102f; oldRangeMax = -2102f; newRangeMin = -410f; newRangeMax = -2000f;
                }
				
				RectTransform contentRect = m_levelContent_GO[i].GetComponent<RectTransform>();
				RectTransform tileRect = m_levelTIles_GO[i].GetComponent<RectTransform>();

                float yPos = contentRect.anchoredPosition.y;
                // The result is not clamped, so content scrolled past the old range moves the
                // tiles beyond the new range.
                float finalY = ((newRangeMax - newRangeMin) / (oldRangeMax - oldRangeMin)) * (yPos - oldRangeMin) + newRangeMin;
                tileRect.offsetMax = new Vector2(tileRect.offsetMax.x, -finalY);
            }
        }
	}

    /// <summary>
    /// Scans thresholds from the last dot toward the first and keeps the first one the content x
    /// does not exceed. Example: x = 1000 fails -3600, -2000 and -380 but passes 1200, so dot 2
    /// lights. If x exceeds every threshold, dotNum stays 0.
    /// </summary>
    private void CheckLocationForDots()
    {
        RectTransform contentRect = m_locContent_GO.GetComponent<RectTransform>();
        Vector3 contentPos = contentRect.anchoredPosition;
        int dotNum = 0;
        for (int i = 0; i < 6; i ++)
        {
            if (contentPos.x <= m_loc_dot_pos[5 - i])
            {
                dotNum = 5 - i;
                break;
            }
        }
        // Dots are toggled only on a change, switching the old one off before the new one on.
        if (dotNum != m_activeDot)
        {
            m_loc_dot[m_activeDot].SetActive(false);
            m_activeDot = dotNum;
            m_loc_dot[m_activeDot].SetActive(true);
        }
    }

	/// <summary>
	/// The play button is switched off and on so it re-enters the active state, and the charge
	/// objects are reactivated if hidden before they move back.
	/// </summary>
	void ShowMenu()
	{
		m_pageType = PAGE_TYPE.MAIN;
		m_animBottomPan.SetTrigger("in");
        m_btnPlayMain_GO.SetActive(false);
        m_btnPlayMain_GO.SetActive(true);
        if (!m_redChargeScript.gameObject.activeSelf)
            m_redChargeScript.gameObject.SetActive(true);
        if (!m_blueChargeScript.gameObject.activeSelf)
            m_blueChargeScript.gameObject.SetActive(true);
        m_redChargeScript.MoveToMainPosition();
        m_blueChargeScript.MoveToMainPosition();
    }
	/// <summary>
	/// Opens level selection directly for the location stored in GameProgress.m_currentLocation, as
	/// when returning from a game; the background hides after 0.8 s.
	/// </summary>
	void ShowLevelSelection()
	{
        Invoke("DisableBG", 0.8f);
        m_animAchPan.SetTrigger("in");
		m_pageType = PAGE_TYPE.LEVEL_SELECTION;
        m_locationSelected = GameProgress.m_currentLocation;
        
        m_levelSelection.SetActive(true);
		DisableAllLevels ();
		ActivateLevelsForLocation (m_locationSelected);
		m_animLevelSelection.SetTrigger ("fade_in");
		m_animLocBottomPan.SetTrigger ("in");
		SetLevelMarkerAndContentPosition ();
        m_bulbGUIFX_GO.SetActive(false);
        m_GPGMain_GO.SetActive(false);

        // If new level unlocked -> Play UnlockedFX
        if (m_gameProgressScript.GetNewLevelUnlocked() == 1)
        {
            // The unlock effect starts 0.85 s later; InvokeNewLevelUnlockFX clears the flag, so it
            // plays once.
            Invoke("InvokeNewLevelUnlockFX", 0.85f);
        }
    }
    /// <summary>
    /// Picks the button for the newest unlocked level and plays the lock-break effect on it. A
    /// count of 0 or less means the tutorial button. Otherwise levelsUnlocked % 15 gives the
    /// button: 17 gives button 2, and 30 gives 0, which becomes 15. A result of 1 outside location
    /// 1 returns early, with no sound or effect.
    /// </summary>
    public void InvokeNewLevelUnlockFX()
    {
        m_gameProgressScript.SetNewLevelUnlocked(0);

        int levelsUnlocked = m_gameProgressScript.GetLevelsUnlocked();
        int buttonNumber;
        GameObject buttonUnlocked = null;
        if (levelsUnlocked <= 0)
        {
            buttonUnlocked = m_levTut2_GO;
        }
        else
        {
            buttonNumber = levelsUnlocked % LEVELS_PER_LOCATION;
            if (buttonNumber == 1 && m_locationSelected != 1) // If first level of new location and we aren't in 1st location
            {
                return;
            }
            else
            {
                if (buttonNumber == 0)
                    buttonNumber = LEVELS_PER_LOCATION;
                // The button path uses m_locationSelected, so the effect lands on the button of
                // that number in the location now showing.
                buttonUnlocked = m_levelSelection.transform.FindChild("levels_location_" + m_locationSelected.ToString() + "/content_location_" + m_locationSelected.ToString() + "/" + buttonNumber.ToString()).gameObject;
            }
        }

        AudioManagerMenu.Instance.PlayLevelUnlock();

        // The effect prefab is loaded from Resources by name, destroyed after 2 s, and parented to
        // the button at a fixed local offset.
        GameObject lockBreak = (GameObject)Object.Instantiate(Resources.Load("LevelUnlockFx"), Vector3.zero, Quaternion.identity);
        Object.Destroy(lockBreak, 2.0f);
        lockBreak.transform.parent = buttonUnlocked.transform;
        lockBreak.transform.localPosition = new Vector3(-8f, 26f, 0f);
    }

    /// <summary>
    /// Opens location selection scrolled to the highest unlocked location.
    /// </summary>
    void ShowLocationSelection()
	{
        m_bulbGUIFX_GO.SetActive(false);
        m_animAchPan.SetTrigger("in");
		m_pageType = PAGE_TYPE.LOCATION_SELECTION;
		m_animLocSelect.SetTrigger ("in");
		m_animLocBottomPan.SetTrigger ("in");
        int locationsUnlocked = m_gameProgressScript.GetLocationsUnlocked();
        SetLocContentPos(locationsUnlocked);
        m_GPGMain_GO.SetActive(false);
    }
    void SetLocContentPos(int location) // Locations unlocked : 1,2,3 or 4
    {
        // Example: location 3 sets x to m_locContentX[2] = 785; a value outside 1 to 4 throws
        // IndexOutOfRangeException.
        RectTransform contentRect = m_locContent_GO.GetComponent<RectTransform>();
        Vector3 contentPos = contentRect.anchoredPosition;
        contentPos.x = m_locContentX[location - 1];
        contentRect.anchoredPosition = contentPos;
    }
    public void SetAchievementValues()
	{
            // Child paths stars/Text and trophy/Text must exist under m_achievements_GO; FindChild
            // returns null otherwise and .gameObject throws.
            GameObject starText = m_achievements_GO.transform.FindChild ("stars/Text").gameObject;
            starText.GetComponent<Text> ().text = m_gameProgressScript.GetTotalStarsCollected().ToString();
            GameObject trophyText = m_achievements_GO.transform.FindChild ("trophy/Text").gameObject;
            trophyText.GetComponent<Text> ().text = m_gameProgressScript.GetTotalTrophiesCollected().ToString();
    }

    /// <summary>
    /// Fills each of the three objective panels from GetLevelProgressObjective. The bar fills a
    /// third per step, and reward icons light cumulatively: 1 icon at progress 1, 3 at 2 and 6 at
    /// 3.
    /// </summary>
    void SetCurrentObjectiveProgress(int currentLevel)
    {
        // Index 0 is left null so that i matches objective ids 1 to 3.
        GameObject[] objectives = new GameObject[4] { null, m_objectiveGeneral, m_objectiveColored, m_objectiveTimer };
        for (int i = 1; i <= 3; i ++)
        {
            GameObject currObjective = objectives[i];

            int progress = m_gameProgressScript.GetLevelProgressObjective(currentLevel, i);
            // REWARDS
            GameObject reward_1_filled = currObjective.transform.FindChild("reward_1/reward_1_filled").gameObject;
            GameObject reward_2_1_filled = currObjective.transform.FindChild("reward_2/reward_2_1_filled").gameObject;
            GameObject reward_2_2_filled = currObjective.transform.FindChild("reward_2/reward_2_2_filled").gameObject;
            GameObject reward_3_1_filled = currObjective.transform.FindChild("reward_3/reward_3_1_filled").gameObject;
            GameObject reward_3_2_filled = currObjective.transform.FindChild("reward_3/reward_3_2_filled").gameObject;
            GameObject reward_3_3_filled = currObjective.transform.FindChild("reward_3/reward_3_3_filled").gameObject;

            // PROGRESS BAR
            GameObject progressBarFiller = currObjective.transform.FindChild("progress_bar/filler").gameObject;
            // Progress 3 gives 0.99999. Values above 3 clamp to 1 but light no icons, since the
            // switch has no case for them.
            float progressBarFill = 0.33333f * progress;
            progressBarFill = Mathf.Clamp01(progressBarFill);
            progressBarFiller.GetComponent<Image>().fillAmount = progressBarFill;

            // All icons are cleared first, so a panel reused for another level shows none left
            // over.
            reward_1_filled.SetActive(false);
            reward_2_1_filled.SetActive(false);
            reward_2_2_filled.SetActive(false);
            reward_3_1_filled.SetActive(false);
            reward_3_2_filled.SetActive(false);
            reward_3_3_filled.SetActive(false);

            switch (progress)
            {
                case 1:
                    reward_1_filled.SetActive(true);
                    break;
                case 2:
                    reward_1_filled.SetActive(true);
                    reward_2_1_filled.SetActive(true);
                    reward_2_2_filled.SetActive(true);
                    break;
                case 3:
                    reward_1_filled.SetActive(true);
                    reward_2_1_filled.SetActive(true);
                    reward_2_2_filled.SetActive(true);
                    reward_3_1_filled.SetActive(true);
                    reward_3_2_filled.SetActive(true);
                    reward_3_3_filled.SetActive(true);
                    break;
            }
            
        }
    }

    /// <summary>
    /// Music fades out while the delayed handler copies the selection into GameProgress and starts
    /// the scene change.
    /// </summary>
    public void OnPlayGameClick()
	{
        ClickCommonAction(m_btnPlay);
        Invoke("InvokeOnPlayGameClick", INVOKE_BUTTON_DELAY);
        StartCoroutine (AudioManagerMenu.Instance.FadeOutMusic ());
	}
	void InvokeOnPlayGameClick()
	{
		GameProgress.m_currentLocation = m_locationSelected;
		GameProgress.m_currentLevel = m_levelSelected;
        GameProgress.m_currentObjective = m_objectiveSelected;
        m_gameProgressScript.SetLevelPlaying (m_levelSelected);
        // Colored and timer share a level file because objective 3 is capped to 2: level 18 with
        // the timer objective loads "18_2", and with general it loads "18_1".
        int strObjective = Mathf.Min(GameProgress.m_currentObjective, 2);
        Game.m_strLevelToPlay = m_levelSelected.ToString() + "_" + strObjective.ToString();

        AudioManagerMenu.Instance.PlayCurtainSlide();

        // Scene change timeline from here: curtain now, loading visuals at 0.3 s, memento sound at
        // 1.5 s, scene "game" at 2 s. The same sequence runs in PlayTutorialLevel.
        m_animCurtain.SetTrigger("in");
        m_tipsTxt.text = m_tipsScript.GetTip(0);
        m_loadingTips.SetActive(true);
        Invoke("InvokeLoadingAnim", 0.3f);
        Invoke("InvokeMementoSound", 1.5f);
        Invoke("InvokePlayGame", 2f);
	}
    void InvokeMementoSound()
    {
        AudioManagerMenu.Instance.PlayMemento();
    }
    void InvokePlayGame()
    {
        // Loads by scene name, so a scene named "game" must be in the build settings.
        Application.LoadLevel("game");
    }

    /// <summary>
    /// Charges, title and m_languageSelected change at once; only the page switch waits
    /// INVOKE_BUTTON_DELAY.
    /// </summary>
    public void OnSettingsClick()
    {
        ClickCommonAction(m_btnSettingsMain_GO);
        Invoke("InvokeOnSettingsClick", INVOKE_BUTTON_DELAY);

        m_redChargeScript.MoveToLocationPosition();
        m_blueChargeScript.MoveToLocationPosition();

        m_txtTitleSettings.text = LocalisationManager.Instance.m_strSettings;
        ActivateSettingsTitle();

        // The preview starts from the saved language, so the arrows step from it.
        m_languageSelected = m_gameProgressScript.GetLanguage();	

    }
    public void InvokeOnSettingsClick()
	{
		// Hides any reset success message left from an earlier visit.
		m_resetSuccess_GO.SetActive (false);
		m_pageType = PAGE_TYPE.SETTINGS;
		m_animBottomPan.SetTrigger("out");
		m_animSettings.SetTrigger("in");
        m_animBackSettings.SetTrigger("in");
        m_bulbGUIFX_GO.SetActive(false);
        m_GPGMain_GO.SetActive(false);
    }

    public void OnMonetClick()
    {
        ClickCommonAction(m_btnMonet_GO);
        Invoke("InvokeOnMonetClick", INVOKE_BUTTON_DELAY);
    }
    public void InvokeOnMonetClick()
    {
        m_pageType = PAGE_TYPE.MONET;
        m_animBottomPan.SetTrigger("out");
        m_monet_GO.SetActive(true);
        m_storeScreenScript.SelectStartMonetPage();
        m_animBackSettings.SetTrigger("in");
        m_redChargeScript.MoveToLocationPosition();
        m_blueChargeScript.MoveToLocationPosition();
        m_bulbGUIFX_GO.SetActive(false);
        m_animBlackscreen.SetTrigger("in");
        m_GPGMain_GO.SetActive(false);
    }

    public void OnStoreClick()
    {
        ClickCommonAction(m_btnStore_GO);
        Invoke("InvokeOnStoreClick", INVOKE_BUTTON_DELAY);
    }
    public void InvokeOnStoreClick()
    {
        m_pageType = PAGE_TYPE.STORE;
        m_animBottomPan.SetTrigger("out");
        m_store_GO.SetActive(true);
        m_animBackSettings.SetTrigger("in");
        // Charges go to the store position here, not to the location position used by the settings
        // and monet pages.
        m_redChargeScript.MoveToStorePosition();
        m_blueChargeScript.MoveToStorePosition();
        m_bulbGUIFX_GO.SetActive(false);
        m_animBlackscreen.SetTrigger("in");
        m_GPGMain_GO.SetActive(false);
    }

    /// <summary>
    /// Flips the saved sound effect flag with 1 - status, so 0 and 1 alternate; icon, GameProgress
    /// and player are all updated.
    /// </summary>
    public void OnAudioClick()
	{
		int audioStatus = m_gameProgressScript.GetSfxStatus ();
		audioStatus = 1 - audioStatus;
		
		if (audioStatus == 0)
			m_audioRedline.SetActive (true);
		else 
			m_audioRedline.SetActive (false);
		m_gameProgressScript.SetSfxStatus (audioStatus);
        AudioManagerMenu.Instance.SetSfxPlayerStatus(audioStatus);
	}
	/// <summary>
	/// Same flip for music; turning it back on also restarts playback.
	/// </summary>
	public void OnMusicClick()
	{
		int musicStatus = m_gameProgressScript.GetMusicStatus ();
		musicStatus = 1 - musicStatus;
        m_gameProgressScript.SetMusicStatus (musicStatus);
        AudioManagerMenu.Instance.SetMusicPlayerStatus(musicStatus);
        if (musicStatus == 0)
			m_musicRedline.SetActive (true);
		else 
		{
			m_musicRedline.SetActive (false);
			AudioManagerMenu.Instance.PlayMusic();
		}
	}
	public void OnResetClick()
    {
        ClickCommonAction(m_btnReset_GO);
        Invoke("InvokeOnResetClick", INVOKE_BUTTON_DELAY);
    }
	/// <summary>
	/// The reset confirmation is shown inside the settings panel through an animator trigger, and
	/// back or Escape now routes to OnResetClickCancel.
	/// </summary>
	void InvokeOnResetClick()
	{
        m_txtTitleSettings.text = LocalisationManager.Instance.m_strReset;
        ActivateSettingsTitle();

        m_animSettings.SetTrigger("reset_show");
        m_pageType = PAGE_TYPE.RESET;

	}
	public void OnResetClickCancel()
    {
        ClickCommonAction(m_btnResetNo_GO);
        Invoke("InvokeOnResetClickCancel", INVOKE_BUTTON_DELAY);
    }
    void InvokeOnResetClickCancel()
    {
        m_animSettings.SetTrigger("reset_hide");
        m_pageType = PAGE_TYPE.SETTINGS;

        m_txtTitleSettings.text = LocalisationManager.Instance.m_strSettings;
        ActivateSettingsTitle();
    }
    public void OnResetClickYes()
	{
        Debug.Log("GAME RESETTED!");
        ClickCommonAction(m_btnResetYes_GO);
        Invoke("InvokeOnResetClickYes", INVOKE_BUTTON_DELAY);
    }
    /// <summary>
    /// Audio flags are read before ResetGame and written back, so a reset clears progress but keeps
    /// the sound and music settings.
    /// </summary>
    void InvokeOnResetClickYes()
    {
        int sfxStatus = m_gameProgressScript.GetSfxStatus();
        int musicStatus = m_gameProgressScript.GetMusicStatus();
        m_gameProgressScript.ResetGame();
        m_gameProgressScript.SetSfxStatus(sfxStatus);
        m_gameProgressScript.SetMusicStatus(musicStatus);

        // After the reset, location and level unlock state is recomputed, and the achievement and
        // charge displays are refreshed from the cleared data.
        UnlockManager unlockManagerScript = GameObject.Find("UnlockManager").GetComponent<UnlockManager>();
        unlockManagerScript.CheckUnlockLocations();
        unlockManagerScript.ResetLevels();

        SetAchievementValues();
        m_storeScreenScript.SetChargeImages();
        // Toggling off then on makes the success message re-enter the active state even when
        // already showing, so anything it starts on enable runs again.
        m_resetSuccess_GO.SetActive(false);
        m_resetSuccess_GO.SetActive(true);
    }

    public void OnRetoreClick()
    {
        ClickCommonAction(m_btnRestore_GO);
        Invoke("InvokeOnRestoreClick", INVOKE_BUTTON_DELAY);
    }
    /// <summary>
    /// Restore uses the same settings panel; the title text is not changed here, only re-activated.
    /// </summary>
    void InvokeOnRestoreClick()
    {
        ActivateSettingsTitle();
        m_animSettings.SetTrigger("restore_show");
        m_pageType = PAGE_TYPE.RESTORE;
    }
    public void OnRestoreClickCancel()
    {
        ClickCommonAction(m_btnRestoreNo_GO);
        Invoke("InvokeOnRestoreClickCancel", INVOKE_BUTTON_DELAY);
    }
    void InvokeOnRestoreClickCancel()
    {
        m_animSettings.SetTrigger("restore_hide");
        m_pageType = PAGE_TYPE.SETTINGS;
        ActivateSettingsTitle();
    }
    public void OnRestoreClickYes()
    {
        ClickCommonAction(m_btnRestoreYes_GO);
        Invoke("InvokeOnRestoreClickYes", INVOKE_BUTTON_DELAY);
    }
    void InvokeOnRestoreClickYes()
    {
        // Asks the IAP component to restore purchases; the page stays RESTORE.
        m_IAP.TryRestorePurchase();
    }
    public void OnClickCredits()
    {
        ClickCommonAction(m_btnCredits_GO);
        Invoke("InvokeOnClickCredits", INVOKE_BUTTON_DELAY);
    }
    void InvokeOnClickCredits()
    {
        m_animSettings.SetTrigger("credits_show");
        m_pageType = PAGE_TYPE.CREDITS;

        m_txtTitleSettings.text = LocalisationManager.Instance.m_strCredits;
        ActivateSettingsTitle();
    }

    /// <summary>
    /// Credits close without ClickCommonAction, so there is no click sound or wobble, only the
    /// input block.
    /// </summary>
    public void OnCreditsClickCancel()
    {
        EnableRaycasterAfter(RAYCASTER_DELAY);
        m_animSettings.SetTrigger("credits_hide");
        m_pageType = PAGE_TYPE.SETTINGS;
        m_txtTitleSettings.text = LocalisationManager.Instance.m_strSettings;
        ActivateSettingsTitle();
    }

    /// <summary>
    /// Shared click feedback: sound, a RAYCASTER_DELAY input block on the canvas, and the wobble
    /// coroutine. Callers then Invoke their real work.
    /// </summary>
    public void ClickCommonAction(GameObject btn)
    {
        AudioManagerMenu.Instance.PlayBtnClick();
        EnableRaycasterAfter(RAYCASTER_DELAY);
        StartCoroutine(WobbleButton(btn));
    }

    /// <summary>
    /// Off then on re-enters the title object's active state after its text changes, so anything it
    /// starts on enable plays again.
    /// </summary>
    void ActivateSettingsTitle()
    {
        m_txtTitleSettings.gameObject.SetActive(false);
        m_txtTitleSettings.gameObject.SetActive(true);
    }
    /// <summary>
    /// The location UI effects come on after 0.2 s, before the page switch at 0.25 s.
    /// </summary>
    public void OnStartClick()
	{
        ClickCommonAction(m_btnPlayMain_GO);
        Invoke("InvokeOnStartClick", INVOKE_BUTTON_DELAY);

        m_redChargeScript.MoveToLocationPosition();
        m_blueChargeScript.MoveToLocationPosition();
        InvokeLocUIFX_ON(0.2f);
    }
    void InvokeOnStartClick()
    {
        m_pageType = PAGE_TYPE.LOCATION_SELECTION;
        m_animBottomPan.SetTrigger("out");
        m_animAchPan.SetTrigger("in");
        m_animLocBottomPan.SetTrigger("in");
        m_animLocSelect.SetTrigger("in");
        m_bulbGUIFX_GO.SetActive(false);
        m_GPGMain_GO.SetActive(false);
    }

    /// <summary>
    /// Shared back button of location and level selection; any page other than LOCATION_SELECTION
    /// is treated as level selection.
    /// </summary>
    public void OnBackClick()
	{
        ClickCommonAction(m_btnBackLocation_GO);
        if (m_pageType == PAGE_TYPE.LOCATION_SELECTION)
        {
            Invoke("OnBackLocationClick", INVOKE_BUTTON_DELAY);
        }
        else
        {
            Invoke("OnBackLevelSelectionClick", INVOKE_BUTTON_DELAY);
        }
	}
	void OnBackLocationClick()
	{
		m_pageType = PAGE_TYPE.MAIN;
		ShowMenu ();
		m_animAchPan.SetTrigger("out");
		m_animLocBottomPan.SetTrigger ("out");
		m_animLocSelect.SetTrigger ("out");
        SetLocUIFX_OFF();
        m_bulbGUIFX_GO.SetActive(true); 
        m_GPGMain_GO.SetActive(true);
    }

    /// <summary>
    /// Returns to location selection scrolled to the location just left. Level panels are hidden
    /// 0.3 s after their fade_out trigger.
    /// </summary>
    void OnBackLevelSelectionClick()
	{  
        m_BG_GO.SetActive(true);
        m_pageType = PAGE_TYPE.LOCATION_SELECTION;
		m_animLevelSelection.SetTrigger ("fade_out");
		m_animLocSelect.SetTrigger ("in");
        SetLocContentPos(m_locationSelected);
        Invoke ("DisableAllLevels", 0.3f);
        InvokeLocUIFX_ON(0.2f);
	}

    /// <summary>
    /// Credits, reset and restore cancels are called directly and apply their own timing. Settings,
    /// store and monet pages close after INVOKE_BUTTON_DELAY.
    /// </summary>
    public void OnBackSettingsClick()
    {
        ClickCommonAction(m_btnBackSettings_GO);
        if (m_pageType == PAGE_TYPE.SETTINGS)
        {
            Invoke("InvokeHideSettings", INVOKE_BUTTON_DELAY);
        }
        else if (m_pageType == PAGE_TYPE.CREDITS)
        {
            OnCreditsClickCancel();
        }
        else if (m_pageType == PAGE_TYPE.RESET)
        {
            OnResetClickCancel();
        }
        else if (m_pageType == PAGE_TYPE.RESTORE)
        {
            OnRestoreClickCancel();
        }
        else if (m_pageType == PAGE_TYPE.STORE)
        {
            Invoke("InvokeHideStore", INVOKE_BUTTON_DELAY);
        }
        else if (m_pageType == PAGE_TYPE.MONET)
        {
            Invoke("InvokeHideMonet", INVOKE_BUTTON_DELAY);
        }
    }
    /// <summary>
    /// Closing settings is the only place the previewed language is saved, and images are swapped
    /// only when it changed.
    /// </summary>
    void InvokeHideSettings()
    {
        m_animSettings.SetTrigger("out");
        m_animBackSettings.SetTrigger("out");
        ShowMenu();
        m_redChargeScript.MoveToMainPosition();
        m_blueChargeScript.MoveToMainPosition();
        m_bulbGUIFX_GO.SetActive(true);
        m_GPGMain_GO.SetActive(true);
        if (m_languageSelected != m_gameProgressScript.GetLanguage())
        {
            m_gameProgressScript.SetLanguage(m_languageSelected);
            LocalisationManager.Instance.SetImages();
        }
    }
    void InvokeHideStore()
    {
        // The store object is deactivated 0.3 s after its out trigger.
        m_animStore.SetTrigger("out");
        m_animBackSettings.SetTrigger("out");
        DisableStoreAfter(0.3f);
        m_bulbGUIFX_GO.SetActive(true);
        ShowMenu();
        m_animBlackscreen.SetTrigger("out");
        m_GPGMain_GO.SetActive(true);
    }
    void InvokeHideMonet()
    {
        m_animMonet.SetTrigger("out");
        m_animBackSettings.SetTrigger("out");
        DisableMonetAfter(0.3f);
        m_redChargeScript.MoveToMainPosition();
        m_blueChargeScript.MoveToMainPosition();
        m_bulbGUIFX_GO.SetActive(true);
        ShowMenu();
        m_animBlackscreen.SetTrigger("out");
        m_GPGMain_GO.SetActive(true);
    }

    void DisableBG()
    {
        m_BG_GO.SetActive(false);
        
    }

    /// <summary>
    /// Locations above GetLocationsUnlocked show popup 3. Otherwise the level selection for that
    /// location opens at once, without the button delay.
    /// </summary>
    public void OnLocationClick (int location)
	{
        int locationsUnlocked = m_gameProgressScript.GetLocationsUnlocked();
        if (location > locationsUnlocked) // Level locked
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(3));
        }
        else 
        {
            SetLocUIFX_OFF();
            EnableRaycasterAfter(RAYCASTER_DELAY);
            Invoke("DisableBG", 0.8f);

            AudioManagerMenu.Instance.PlayBtnClick();
            m_pageType = PAGE_TYPE.LEVEL_SELECTION;
            m_locationSelected = location;
            
            m_levelSelection.SetActive(true);
            DisableAllLevels ();
            ActivateLevelsForLocation (location);
            m_animLevelSelection.SetTrigger ("fade_in");
            m_animLocSelect.SetTrigger ("out");
            SetLevelMarkerAndContentPosition ();
        }
    }

    /// <summary>
    /// Places the current-level marker on the last played level and restores the level list scroll
    /// saved by OnLevelClicked. Location comes from the level number: 20 gives location 2 and
    /// button 20 % 15 = 5, while 1 to 15 and values above 60 stay in location 1.
    /// </summary>
    void SetLevelMarkerAndContentPosition()
    {
        GameObject levelMarkerParent = null;
        int levelPlaying = m_gameProgressScript.GetLevelPlaying();
        int location = 1;
        if (levelPlaying >= 16 && levelPlaying <= 30)
            location = 2;
        else if (levelPlaying >= 31 && levelPlaying <= 45)
            location = 3;
        else if (levelPlaying >= 46 && levelPlaying <= 60)
            location = 4;

        if (levelPlaying > 0)
        {
            int buttonNumber = levelPlaying % LEVELS_PER_LOCATION;
            if(buttonNumber == 0)
                buttonNumber = LEVELS_PER_LOCATION;
            levelMarkerParent = m_levelSelection.transform.FindChild("levels_location_" + location.ToString() + "/content_location_" 
                + location.ToString() + "/" + buttonNumber.ToString()).gameObject;
        }
        else if(levelPlaying == -1)
        {
            levelMarkerParent = m_level_A1_GO;
        }
        else//-2
        {
            // Any value that is neither positive nor -1 lands here, including 0.
            levelMarkerParent = m_level_B1_GO;
        }
        // The marker is reparented, then set to (0, 220) in its new parent's anchored space.
        m_levelMarker.transform.SetParent(levelMarkerParent.transform);

        RectTransform markerRect = m_levelMarker.GetComponent<RectTransform> ();
        Vector3 markerPos = markerRect.anchoredPosition;
        markerPos.x = 0;
        markerPos.y = 220;
        markerRect.anchoredPosition = markerPos;

        // The scroll position comes from GameProgress.m_contentSliderLevelPos, written when a
        // level was clicked.
        RectTransform contentRect = m_levelContent_GO [location - 1].GetComponent<RectTransform>();
        contentRect.anchoredPosition = GameProgress.m_contentSliderLevelPos;
    }

	void EnableRaycaster()
	{
			m_rayCaster.enabled = true;
	}
	/// <summary>
	/// Each call adds another pending EnableRaycaster, and raycasts return when the earliest one
	/// fires: OnLevelClicked's 0.5 s call comes before its 0.6 s one.
	/// </summary>
	void EnableRaycasterAfter(float enableDelay)
	{
		m_rayCaster.enabled = false;
		Invoke ("EnableRaycaster", enableDelay);
	}
	void DisableObjectiveSelection()
	{
		m_objectiveSelection.SetActive (false);
	}
	void DisableObjectiveSelectionAfter(float delay)
	{
		Invoke ("DisableObjectiveSelection", delay);
	}

    void DisableStore()
    {
        m_store_GO.SetActive(false);
    }
    void DisableStoreAfter(float delay)
    {
        Invoke("DisableStore", delay);
    }

    void DisableMonet()
    {
        m_monet_GO.SetActive(false);
    }
    void DisableMonetAfter(float delay)
    {
        Invoke("DisableMonet", delay);
    }


    /// <summary>
    /// Hides all four location level lists; ActivateLevelsForLocation then shows one, and a
    /// location outside 1 to 4 leaves all hidden.
    /// </summary>
    void DisableAllLevels	()
	{
		m_location1.SetActive (false);
		m_location2.SetActive (false);
        m_location3.SetActive (false);
        m_location4.SetActive (false);
    }

	void ActivateLevelsForLocation	(int location)
	{
		switch (location) {
		case 1:
			m_location1.SetActive (true);
			break;
		case 2:
			m_location2.SetActive (true);
			break;
        case 3:
            m_location3.SetActive (true);
            break;
        case 4:
            m_location4.SetActive (true);
            break;
        }
	}
    public void OnObjectivesCancelled()
    {
        ClickCommonAction(m_btnObjBack_GO);
        Invoke("InvokeOnObjectivesCancelled", INVOKE_BUTTON_DELAY);

    }
    void InvokeOnObjectivesCancelled()
    {
        // The objective panel is deactivated 1 s after its fade_out trigger.
        m_animObjectives.SetTrigger("fade_out");
        DisableObjectiveSelectionAfter(1.0f);
        m_starObjectives_fx.SetActive(false);
        m_pageType = PAGE_TYPE.LEVEL_SELECTION;
    }
    /// <summary>
    /// Levels below 1 are the tutorials and start at once. Otherwise the button number becomes a
    /// global level (location 2, button 3 gives 18), and the objective panel opens on the general
    /// objective.
    /// </summary>
    public void OnLevelClicked(int level)
    {
        AudioManagerMenu.Instance.PlayBtnClick();
		if (level < 1) {
			PlayTutorialLevel (level);
			return;
		}

        EnableRaycasterAfter(RAYCASTER_DELAY);
        m_levelSelected = (m_locationSelected - 1) * LEVELS_PER_LOCATION + level;

        m_txtLevelNum.text = "Level " + m_levelSelected.ToString();
        m_objectiveSelection.SetActive(true);
        DeactivateAllObjectives();
        m_objectiveGeneral.SetActive(true);
        m_catGeneral_GO.SetActive(true);
        m_objectiveSelected = 1;
        m_txtObjective.text = LocalisationManager.Instance.m_strObjective1;
        SetCurrentObjectiveProgress(m_levelSelected);

        // Colored needs level progress above 1 and timer above 2. Both start disabled, so a
        // previous level's state does not carry over.
        int levelProgress = m_gameProgressScript.GetLevelProgress(m_levelSelected);
        Button btnColored = m_btnColored.GetComponent<Button>();
        Button btnTimer = m_btnTimer.GetComponent<Button>();
		btnColored.interactable = false;
		btnTimer.interactable = false;
        if (levelProgress > 1)
		    btnColored.interactable = true;
        if (levelProgress > 2)
            btnTimer.interactable = true;

        m_animObjectives.SetTrigger("fade_in");
        m_starObjectives_fx.SetActive(true);

        // The current scroll is saved so SetLevelMarkerAndContentPosition can restore it on return
        // from the game.
        RectTransform contentRect = m_levelContent_GO[m_locationSelected - 1].GetComponent<RectTransform>();
        GameProgress.m_contentSliderLevelPos = contentRect.anchoredPosition;
        EnableRaycasterAfter(0.5f);

        m_pageType = PAGE_TYPE.OBJECTIVE_SELECTION;
    }
	/// <summary>
	/// Tutorial start: -1 loads "a_1" and any other value below 1 loads "b_1", with objective 0 and
	/// hints on.
	/// </summary>
	void PlayTutorialLevel(int level)
	{
		m_txtLevelNum.gameObject.SetActive(false);

		StartCoroutine (AudioManagerMenu.Instance.FadeOutMusic ());

		if (level < 1)
			GameProgress.m_startWithHints = true;


		GameProgress.m_currentLocation = 1;
		GameProgress.m_currentLevel = level; // For Story: level == -2, For Awesome: level == -1
		GameProgress.m_currentObjective = 0;
        Game.m_strLevelToPlay = (level == -1 ? "a_1" : "b_1");
       

        m_gameProgressScript.SetLevelPlaying (level);

		AudioManagerMenu.Instance.PlayCurtainSlide();
		m_animCurtain.SetTrigger("in");
        m_tipsTxt.text = m_tipsScript.GetTip(0);
        m_loadingTips.SetActive(true);
        Invoke("InvokeLoadingAnim", 0.3f);
        Invoke("InvokeMementoSound", 1.5f);
        Invoke("InvokePlayGame", 2f);
	}
	void InvokeLoadingAnim()
	{
		m_loading.SetActive(true);
        m_loadingTips.SetActive(true);
    }
	/// <summary>
	/// Hides all three objective panels and their category markers; each objective click then shows
	/// exactly one pair.
	/// </summary>
	public void DeactivateAllObjectives()
	{
		m_objectiveGeneral.SetActive(false);
		m_objectiveColored.SetActive(false);
        m_objectiveTimer.SetActive(false);
        m_catGeneral_GO.SetActive(false);
        m_catColored_GO.SetActive(false);
        m_catTimer_GO.SetActive(false);

    }
	public void OnObjectiveGeneralClick()
	{
        AudioManagerMenu.Instance.PlayBtnClick();
		DeactivateAllObjectives();
		m_objectiveGeneral.SetActive(true);
		m_objectiveSelected = 1;
        m_catGeneral_GO.SetActive(true);
        m_txtObjective.text = LocalisationManager.Instance.m_strObjective1;
    }
	public void OnObjectiveColoredClick()
	{
        AudioManagerMenu.Instance.PlayBtnClick();
        DeactivateAllObjectives();
		m_objectiveColored.SetActive(true);
		m_objectiveSelected = 2;
        m_catColored_GO.SetActive(true);
        m_txtObjective.text = LocalisationManager.Instance.m_strObjective2;
    }
	public void OnObjectiveTimerClick()
	{
        AudioManagerMenu.Instance.PlayBtnClick();
        DeactivateAllObjectives();
		m_objectiveTimer.SetActive(true);
		m_objectiveSelected = 3;
        m_catTimer_GO.SetActive(true);
        m_txtObjective.text = LocalisationManager.Instance.m_strObjective3;
    }

    /// <summary>
    /// Sets already unlocked do nothing. The set picks the last level before it and its price: set
    /// 3 gives level 22 and 3500 coins, and unknown sets keep level -1 and 100000.
    /// </summary>
    public void OnClickLevelSet(int set)
    {
        if (m_gameProgressScript.GetLevelSetUnlocked(set) == 1) // if we've already unlocked the set
        {
            return;
        }

        EnableRaycasterAfter(RAYCASTER_DELAY);
        AudioManagerMenu.Instance.PlayBtnClick();

        int level = -1;
        int coinsForUnlock = 100000;
        switch (set)
        {
            case 1:
                level = 7;
                coinsForUnlock = SET_1_COINS;
                break;
            case 2:
                level = LEVELS_PER_LOCATION;
                coinsForUnlock = SET_2_COINS;
                break;
            case 3:
                level = 22;
                coinsForUnlock = SET_3_COINS;
                break;
            case 4:
                level = 30;
                coinsForUnlock = SET_4_COINS;
                break;
            case 5:
                level = 38;
                coinsForUnlock = SET_5_COINS;
                break;
            case 6:
                level = 45;
                coinsForUnlock = SET_6_COINS;
                break;
            case 7:
                level = 53;
                coinsForUnlock = SET_7_COINS;
                break;
        }

        CheckUnlockSetWithCoins(set, level, coinsForUnlock);
    }

    /// <summary>
    /// Checks run in order: a previous level not played shows popup 3, and too few coins shows
    /// popup 4. Only when both pass is the pending unlock stored and confirm popup 5 shown.
    /// </summary>
    void CheckUnlockSetWithCoins(int set, int level, int coinsForUnlock)
    {
        if (m_gameProgressScript.GetPreviousLevelToSet(set) != 1) // If player didn't play previous level
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(3));
            return;
        }
        if (m_gameProgressScript.GetTotalCoinsCollected() < coinsForUnlock) // If player doesnt have enough coins
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(4));
            return;
        }
        
        m_setForUnlock = set;
        m_levelForUnlock = level;
        m_coinsForUnlock = coinsForUnlock;

        StartCoroutine(PopupWindow.Instance.ShowPopup(5));
    }

    /// <summary>
    /// Spends the stored coins, marks the set unlocked and raises the unlocked level count to the
    /// level after the set's last one, then enables that level's button. The switch maps each set
    /// to the same level: set 1 gives level 8, location 1 button 8; set 5 gives level 39, location
    /// 3 button 39 - 30 = 9.
    /// </summary>
    public void UnlockLevelSet()
    {
        m_gameProgressScript.AddTotalCoinsCollectedBy(-m_coinsForUnlock);
        m_gameProgressScript.SetLevelSetUnlocked(m_setForUnlock);
        m_gameProgressScript.SetLevelsUnlocked(m_levelForUnlock + 1);
        SetAchievementValues();

        int locationUnlock = 1, buttonToUnlock = 1;
        switch (m_setForUnlock)
        {
            case 1:
                locationUnlock = 1;
                buttonToUnlock = 8;
                break;
            case 2:
                locationUnlock = 2;
                buttonToUnlock = 1;
                break;
            case 3:
                locationUnlock = 2;
                buttonToUnlock = 8;
                break;
            case 4:
                locationUnlock = 3;
                buttonToUnlock = 1;
                break;
            case 5:
                locationUnlock = 3;
                buttonToUnlock = 9;
                break;
            case 6:
                locationUnlock = 4;
                buttonToUnlock = 1;
                break;
            case 7:
                locationUnlock = 4;
                buttonToUnlock = 9;
                break;
        }

        // Unlock second level from section
        GameObject buttonUnlocked = m_levelSelection.transform.FindChild("levels_location_" + locationUnlock.ToString() + "/content_location_" + locationUnlock.ToString() + "/" + buttonToUnlock.ToString()).gameObject;
        Button btn = buttonUnlocked.GetComponent<Button>();
        btn.interactable = true;

        AudioManagerMenu.Instance.PlayLevelUnlock();

        GameObject lockBreak = (GameObject)Object.Instantiate(Resources.Load("LevelUnlockFx"), Vector3.zero, Quaternion.identity);
        Object.Destroy(lockBreak, 2.0f);
        lockBreak.transform.parent = buttonUnlocked.transform;
        lockBreak.transform.localPosition = new Vector3(-8f, 26f, 0f);
    }

    // LITTLE BUTTON WOBBLE
    IEnumerator WobbleButton(GameObject btn)
    {
        // Squashes the button to x + 0.13, y - 0.13 over half of INVOKE_BUTTON_DELAY and back over
        // the other half: scale (1,1,1) goes to (1.13,0.87,1) in 0.125 s.
        RectTransform rect = btn.GetComponent<RectTransform>();
        Vector3 startScale = rect.localScale;
        Vector3 endScale = startScale + new Vector3(0.13f, -0.13f, 0f);

        float elapsedTime = 0.0f;
        float halfTime = INVOKE_BUTTON_DELAY * 0.5f;
        float lerp;

        // The != test ends because elapsedTime is clamped to exactly halfTime on the last step.
        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;
            lerp = elapsedTime / halfTime;

            rect.localScale = Vector3.Lerp(startScale, endScale, lerp);
            yield return null;
        }

        elapsedTime = 0.0f;

        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;
            lerp = elapsedTime / halfTime;

            rect.localScale = Vector3.Lerp(endScale, startScale, lerp);
            yield return null;
        }

        // Restores the exact start scale after the lerp.
        rect.localScale = startScale;
    }

    /// <summary>
    /// Jumps straight to the store from location or level selection, closing whichever is showing.
    /// Charges are snapped to the store position instead of moving there.
    /// </summary>
    public void OnClickAchievPlusCoins()
    {
        AudioManagerMenu.Instance.PlayBtnClick();

        m_animAchPan.SetTrigger("out");
        m_animLocBottomPan.SetTrigger("out");
        if (m_pageType == PAGE_TYPE.LOCATION_SELECTION)
        {
            SetLocUIFX_OFF();
            m_animLocSelect.SetTrigger("out");
        }
        else // LEVEL_SELECTION
        {
            m_BG_GO.SetActive(true);
            m_animLevelSelection.SetTrigger("fade_out");
            SetLocContentPos(m_locationSelected);
            Invoke("DisableAllLevels", 0.3f);
        }

        // With STORE set, back later goes through InvokeHideStore to the main page, not to the
        // page left here.
        m_pageType = PAGE_TYPE.STORE;
        m_store_GO.SetActive(true);
        m_animBackSettings.SetTrigger("in");
        m_animBlackscreen.SetTrigger("in");
        m_redChargeScript.SetPosition(m_redChargeScript.m_storePos);
        m_blueChargeScript.SetPosition(m_blueChargeScript.m_storePos);
        m_storeScreenScript.HideCharges();
    }

    public void OnClickExit()
    {
        ClickCommonAction(m_btnExit_GO);
        Invoke("InvokeOnExitClick", INVOKE_BUTTON_DELAY);
    }
    void InvokeOnExitClick()
    {
        StartCoroutine(PopupWindow.Instance.ShowPopup(8));
    }

    void DeactivateAllFlagGOs()
    {
        foreach(GameObject go in m_listFlags)
        {
            go.SetActive(false);
        }
    }
    // 0 = EN | 1 = DE | 2 = FR | 3 = ES | 4 = RU | 5 = JP | 6 = CH
    void SetLanguage(int language)
    {
        // Shows only the chosen flag and name, then loads and applies that language's texts; the
        // language must be 0 to 6.
        DeactivateAllFlagGOs();
        m_listFlags[language].SetActive(true);
        m_txtLanguage.text = m_listStrLanguage[language];

        LocalisationManager.Instance.LoadText(language);
        LocalisationManager.Instance.SetText();
    }

    public void OnClickLangRight()
    {
        // Right stops at 6 and left at 0, the last and first indexes of the flag and name arrays;
        // each step applies the language at once as a preview.
        if (m_languageSelected == 6)
            return;
        m_languageSelected ++;
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        SetLanguage(m_languageSelected);
    }
    public void OnClickLangLeft()
    {
        if (m_languageSelected == 0)
            return;
        m_languageSelected --;
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        SetLanguage(m_languageSelected);
    }

    public void OnClickStarterPack()
    {
        AudioManagerMenu.Instance.PlayBtnClick();
        m_starterPackPopup_GO.SetActive(true);
        // This flag lets Update's back key close the popup first.
        m_starterPackPopupVisible = true;
    }
    public void OnClickStarterPackClose()
    {
        AudioManagerMenu.Instance.PlayBtnClick();
        m_starterPackPopup_GO.SetActive(false);
        m_starterPackPopupVisible = false;
    }
}
