/*
 * Persists player progress, settings, purchases and reminder ids in PlayerPrefs. Each value sits
 * under one key, built from the key fields below, some with a level, objective, set or item number
 * appended. Only the first instance survives: its Awake keeps it across scene loads, reschedules
 * the 24-hour reminder and, on a first launch, seeds the defaults through FirstRun and ResetGame.
 * Almost every other method is a getter, setter or read-modify-write adder over a single key, so a
 * key that was never written reads as 0 or an empty string. ResetGame snapshots the values that
 * must survive, wipes everything with DeleteAll and rewrites the rest.
 */
using UnityEngine;
using System;
using Prime31;
 
public class GameProgress : MonoBehaviour
{
	const int NOT_EXISTING_KEY = 0;

    const int MAX_LEVELS = 90;
    const int MAX_HAIR = 7;
	const int MAX_EYE = 6;
	const int MAX_NECK = 6;
	/// <summary>
	/// 86400 = 24 × 60 × 60, so the delay handed to scheduleNotification is counted in seconds.
	/// </summary>
	const long CHARGE_NOTIFICATION_DELAY = 86400; // 24 hours
	
	public static bool m_justUnlockedObjectives = false;
    /// <summary>
    /// Static, so it outlives scene loads and destroyed instances; ResetGame copies
    /// m_sliderPosDefault, which holds the same coordinates, back into it.
    /// </summary>
    public static Vector3 m_contentSliderLevelPos = new Vector3 (27.0f, 2436.0f, 0.0f);
	/// <summary>
	/// Set by the first Awake and never cleared in this class, so every instance created later in
	/// the process destroys itself.
	/// </summary>
	private static bool bObjectExists = false;
    public static bool bFromGame = false;
	public static int m_currentLocation = 0;
    public static int m_currentLevel = 0;
    public static int m_currentObjective = 0;
	public static bool m_startWithHints = false;
	
    Vector3 m_sliderPosDefault = new Vector3(27.0f, 2436.0f, 0.0f);
    
    string KEY_RUN_COUNT = "run_count";
    string KEY_LOCATIONS_UNLOCKED = "locations_unlocked";
    string KEY_LEVELS_UNLOCKED = "levels_unlocked";
    /// <summary>
    /// The level number is appended with no separator, so level 12 uses level_progress_12; the
    /// objective keys below add a second number after an underscore.
    /// </summary>
    string KEY_LEVEL_PROGRESS = "level_progress_";
    string KEY_LEVEL_PROGRESS_OBJECTIVE = "level_progress_objective_";
    string KEY_TOTAL_STARS_COLLECTED = "total_stars_Collected";
    string KEY_TOTAL_COINS_COLLECTED = "total_coins_collected";
    string KEY_TOTAL_TROPHIES_COLLECTED = "total_trophies_collected";
    string KEY_HINTS_LEFT = "hints_left";
	string KEY_MALE_HAIR = "male_hair";
	string KEY_MALE_EYE = "male_eye";
	string KEY_MALE_NECK = "male_neck";
	string KEY_FEMALE_HAIR = "female_hair";
	string KEY_FEMALE_EYE = "female_eye";
	string KEY_FEMALE_NECK = "female_neck";
	string KEY_HAIR_PACK_BOUGHT = "hair_pack_bought_";
	string KEY_EYE_PACK_BOUGHT = "eye_pack_bought_";
	string KEY_NECK_PACK_BOUGHT = "neck_pack_bought_";
    /// <summary>
    /// These keys are public and static, so other classes can build the same key strings through
    /// the class name without an instance; KEY_COIN_INVISIBLE and KEY_MEMENTO are prefixes that the
    /// collected-flag methods extend.
    /// </summary>
    public static string KEY_DATE_TIME = "date_time";
    public static string KEY_COIN_INVISIBLE = "coin_invisible";
    public static string KEY_MEMENTO = "memento";

    string KEY_LEVEL_PLAYING = "level_playing";
    string KEY_LEVEL_REPLAYING = "level_replaying";
    string KEY_LEVEL_REPLAY_COUNT = "level_replay_count";
    string KEY_BATTERY_CHARGER = "battery_charger";
    public static string KEY_BATTERY_CHARGED_ONCE = "battery_charged_once";
    string KEY_SPINS_LEFT = "spins_left";
    public static string KEY_COLLECTABLE_VOLTS = "collectable_volts";
    string KEY_LEVEL_SET_UNLOCKED = "level_set_unlocked_"; // 0 - Tutorial, rest are per location on board
    string KEY_MEMENTO_STATUS = "memento_status"; // 0: shadow, 1: to_collect, 2: collected
    string KEY_SFX_STATUS = "sfx_status";
    string KEY_MUSIC_STATUS = "music_status";
    string KEY_TUTORIAL_STAGE = "tutorial_stage";
    string KEY_NEW_LOCATION_UNLOCKED = "new_location_unlocked";
    string KEY_MEMENTO_PICKED = "memento_picked";
    string KEY_PREVIOUS_LEVEL_OF_SET = "previous_level_of_set";
    string KEY_NEW_LEVEL_UNLOCKED = "new_level_unlocked";
    string KEY_TIP_NUMBER = "tip_number";
    string KEY_FB_LOGGED_ONCE = "fb_logged_once";
    string KEY_GPG_LOGGED_ONCE = "gpg_logged_once";
    string KEY_REVIEW_LATER = "review_later";
    /// <summary>
    /// Holds the id returned by scheduleNotification so the next launch can cancel that reminder
    /// before scheduling a new one.
    /// </summary>
    string KEY_NOTIF_ID_MISSING_CHARGE = "notif_id_missing_charge";

    string KEY_SCOREBOARD_SHOW_COUNT = "scoreboard_show_count";

    string KEY_LANGUAGE = "language";

    string KEY_IAP_NOADS = "iap_noads";
    string KEY_NOTIFICATION_SPIN_TIMER = "notification_spin_timer";
    string KEY_NOTIFICATION_SPIN_DAILY = "notification_spin_daily";
	string KEY_IAP_STARTERPACK = "starter_pack";
    
    string KEY_GPG_USER_CANCEL = "gpg_user_cancel";
    
    public static bool m_achievementDone = false;

    public static bool m_spinCollected = false;


    /// <summary>
    /// The saved id from the previous launch is cancelled before a fresh reminder is scheduled a
    /// day ahead. The cancel runs only once run_count exists, which ResetGame creates, so a first
    /// install skips it because there is no saved id yet.
    /// </summary>
    void ChargeNotification() {
        if (PlayerPrefs.HasKey(KEY_RUN_COUNT)) {
	        EtceteraAndroid.cancelNotification(PlayerPrefs.GetInt(KEY_NOTIF_ID_MISSING_CHARGE));
        }

        int notificationGroupID = -1;
        int notifID = EtceteraAndroid.scheduleNotification(
            CHARGE_NOTIFICATION_DELAY,
            "Little charges are missing you!",
            "Tangled up charges are missing you, play the game and unite them.",
            "Tangled up charges are missing you, play the game and unite them.",
            "Tangled up charges are missing you, play the game and unite them.",
            "small_icon", "large_icon", notificationGroupID);
        // Awake calls this before CheckFIrstRunOfGame, so on a first run ResetGame reads this id
        // back and restores it after its DeleteAll; without that the next launch would cancel id
        // 0.
        PlayerPrefs.SetInt(KEY_NOTIF_ID_MISSING_CHARGE, notifID);
    }
 
    /// <summary>
    /// The first instance does the launch work once per process and is kept by DontDestroyOnLoad,
    /// while any later copy from a loaded scene is destroyed. ChargeNotification must precede
    /// CheckFIrstRunOfGame, because it tests run_count before a first run creates it.
    /// </summary>
    void Awake(){
        if(!bObjectExists){
            ChargeNotification();
            CheckFIrstRunOfGame();
            DontDestroyOnLoad(gameObject);
            bObjectExists = true;
            // Written on every launch, so the flag left by the previous session is always 0 at
            // startup.
            PlayerPrefs.SetInt(KEY_NEW_LEVEL_UNLOCKED, 0);
        }
        else{
            Destroy(gameObject);
        }
    }

	/// <summary>
	/// A missing run_count marks a fresh install or wiped prefs. ResetGame writes it as 1, so each
	/// later launch takes the else branch and increments it: the second launch stores 2, the third
	/// 3.
	/// </summary>
	void CheckFIrstRunOfGame() {
        Application.targetFrameRate = 60;
		
		
		if (!PlayerPrefs.HasKey(KEY_RUN_COUNT)){
			// this is the first time or reset
			FirstRun();
		}
		else {
            PlayerPrefs.SetInt(KEY_RUN_COUNT, PlayerPrefs.GetInt(KEY_RUN_COUNT) + 1);
            // Later launches play the same intro but let a touch skip it; FirstRun uses Hidden
            // mode, which shows no controls and keeps playing when the screen is touched.
            Handheld.PlayFullScreenMovie ("video.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}	
	}
	
	/// <summary>
	/// The four values written before ResetGame are among those it snapshots and restores, so they
	/// become first-install defaults. Sfx, music and language are written afterwards: DeleteAll
	/// removes sfx and music and ResetGame restores neither, while the restored language is 0 on a
	/// new install.
	/// </summary>
	void FirstRun () {
        Handheld.PlayFullScreenMovie ("video.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		
		// 1 means bought (see SetIAPNoAds), so a new install starts with ads and no starter pack.
		PlayerPrefs.SetInt(KEY_IAP_NOADS, 0);

        PlayerPrefs.SetInt(KEY_IAP_STARTERPACK, 0);
        PlayerPrefs.SetInt(KEY_REVIEW_LATER, 1);
		PlayerPrefs.SetInt(KEY_GPG_USER_CANCEL, 0);
		
		ResetGame();
		
		PlayerPrefs.SetInt(KEY_SFX_STATUS, 1);
                    
        PlayerPrefs.SetInt(KEY_MUSIC_STATUS, 1);
        
        PlayerPrefs.SetInt(KEY_LANGUAGE, (int)ApplicationGlobals.Language.English);
	
	}

	/// <summary>
	/// Wipes all progress while keeping purchases, the review choice, the Google Play cancel flag,
	/// the language and the ids of the pending reminders, which the next run cancels. Every key read
	/// back afterwards must be written below, or it falls back to PlayerPrefs' default.
	/// </summary>
	public void ResetGame() {
		// Every value kept across the wipe must be read before DeleteAll; read afterwards it would
		// come back as 0.
		int gpgUserCancel = GetGPGUserCancel();
        int iapStarterPack = GetIAPStarterPack();

		int iapStatus = GetIAPNoAds();

        int reviewLater = PlayerPrefs.GetInt(KEY_REVIEW_LATER);

		int language = GetLanguage();

		int notifID = PlayerPrefs.GetInt(KEY_NOTIF_ID_MISSING_CHARGE);
		int spinTimerID = GetNotificationSpinTimer();
		int spinDailyID = GetNotificationSpinDaily();

		// Removes every key, run_count included, so all restores and defaults below have to follow
		// this call.
		PlayerPrefs.DeleteAll();

		PlayerPrefs.SetInt(KEY_NOTIF_ID_MISSING_CHARGE, notifID);
		SetNotificationSpinTimer(spinTimerID);
		SetNotificationSpinDaily(spinDailyID);

		SetGPGUserCancel(gpgUserCancel);

        SetIAPStarterpack(iapStarterPack);

		SetIAPNoAds(iapStatus);
		
		PlayerPrefs.SetInt(KEY_REVIEW_LATER, reviewLater);
		
		SetLanguage(language);
		
		// Because run_count is rewritten here, a ResetGame called during play still leaves it
		// present, and the next launch increments it instead of running FirstRun again.
		PlayerPrefs.SetInt(KEY_RUN_COUNT, 1); // player will start playing detined to level1
        
        PlayerPrefs.SetInt(KEY_LOCATIONS_UNLOCKED, 1);
        PlayerPrefs.SetInt(KEY_LEVELS_UNLOCKED, -1);
        
        // Level keys run from 1 to MAX_LEVELS, which is 90, though SetLevelsUnlocked stores at most
        // 60.
        for(int i=1; i<=MAX_LEVELS; i++){
            PlayerPrefs.SetInt(KEY_LEVEL_PROGRESS + i.ToString(), 1);
        }
        
        // Three objectives per level gives 90 × 3 = 270 keys, from level_progress_objective_1_1 to
        // level_progress_objective_90_3.
        for(int i=1; i<=MAX_LEVELS; i++){
            for(int j=1; j<=3; j++){
                PlayerPrefs.SetInt(KEY_LEVEL_PROGRESS_OBJECTIVE + i.ToString() + "_" + j.ToString(), 0);
            }
        }
       

        PlayerPrefs.SetInt(KEY_TOTAL_STARS_COLLECTED, 0);
        // Starting balances: 500 coins and 3 hints; the Add methods move these later with no
        // bounds check.
        PlayerPrefs.SetInt(KEY_TOTAL_COINS_COLLECTED, 500);
        PlayerPrefs.SetInt(KEY_TOTAL_TROPHIES_COLLECTED, 0);
        PlayerPrefs.SetInt(KEY_HINTS_LEFT, 3);
        
        PlayerPrefs.SetInt(KEY_MALE_HAIR, 0);
        PlayerPrefs.SetInt(KEY_MALE_EYE, 0);
		PlayerPrefs.SetInt(KEY_MALE_NECK, 0);
        PlayerPrefs.SetInt(KEY_FEMALE_HAIR, 0);
        PlayerPrefs.SetInt(KEY_FEMALE_EYE, 0);
		PlayerPrefs.SetInt(KEY_FEMALE_NECK, 0);
		
		// Pack indices start at 0, unlike level numbers, so MAX_HAIR = 7 seeds hair_pack_bought_0
		// through hair_pack_bought_6.
		for (int i = 0; i < MAX_HAIR; i++) {
			PlayerPrefs.SetInt(KEY_HAIR_PACK_BOUGHT + i.ToString(), 0);
		}
		for (int i = 0; i < MAX_EYE; i++) {
			PlayerPrefs.SetInt(KEY_EYE_PACK_BOUGHT + i.ToString(), 0);
		}
		for (int i = 0; i < MAX_NECK; i++) {
			PlayerPrefs.SetInt(KEY_NECK_PACK_BOUGHT + i.ToString(), 0);
		}
        
        // Records the reset moment as the saved date_time value.
        SaveCurrentDateTime();
        
        
        
        PlayerPrefs.SetInt(KEY_LEVEL_PLAYING, -1); //initialised
        PlayerPrefs.SetInt(KEY_BATTERY_CHARGER, 3);

        // a_1 means 'a' is location (a for city) and 1 is level number
        PlayerPrefs.SetString(KEY_LEVEL_REPLAYING, "a_1");
        PlayerPrefs.SetInt(KEY_LEVEL_REPLAY_COUNT, 0);

        PlayerPrefs.SetInt(KEY_BATTERY_CHARGED_ONCE, 0);

        PlayerPrefs.SetInt(KEY_SPINS_LEFT, 1);

        // Only sets 1 to 7 are written; set 0, the tutorial per the key's note, stays absent and
        // so also reads 0.
        for (int i = 1; i <= 7; i++) {
            PlayerPrefs.SetInt(KEY_LEVEL_SET_UNLOCKED + i.ToString(), 0);
        }

        // Memento statuses are numbered 1 to 10, all starting at 0.
        for (int i = 1; i <= 10; i++) {
            PlayerPrefs.SetInt(KEY_MEMENTO_STATUS + i.ToString(), 0);
        }
        
        // This position is not stored in PlayerPrefs, so the reset lasts only for the running
        // process.
        m_contentSliderLevelPos = m_sliderPosDefault;

        PlayerPrefs.SetInt(KEY_TUTORIAL_STAGE, 0);
        PlayerPrefs.SetInt(KEY_NEW_LOCATION_UNLOCKED, 0);
        PlayerPrefs.SetInt(KEY_MEMENTO_PICKED, 0);

        for (int i = 1; i <= 7; i++) {
            PlayerPrefs.SetInt(KEY_PREVIOUS_LEVEL_OF_SET + i.ToString(), 0);
        }

        PlayerPrefs.SetInt(KEY_TIP_NUMBER, 1);

        PlayerPrefs.SetInt(KEY_FB_LOGGED_ONCE, 0);
        PlayerPrefs.SetInt(KEY_GPG_LOGGED_ONCE, 0);

        // Invisible coin, volt and memento-collected flags are not rewritten; DeleteAll removed
        // them, so their getters return 0 until set again.
        PlayerPrefs.SetInt(KEY_SCOREBOARD_SHOW_COUNT, 0);
	}
	
	public int GetLocationsUnlocked() {
		return PlayerPrefs.GetInt(KEY_LOCATIONS_UNLOCKED);
    }
	public void SetLocationsUnlocked(int location) {
        PlayerPrefs.SetInt(KEY_LOCATIONS_UNLOCKED, location);
    }
	
	
	public int GetLevelsUnlocked() {
		return PlayerPrefs.GetInt(KEY_LEVELS_UNLOCKED);
    }
	
	public void SetLevelsUnlocked(int level) {
		// The clamp is only from above: 75 is stored as 60, while ResetGame's starting value of -1
		// passes unchanged.
		level = Mathf.Min(level, 60); // Level 60 is the last one for now
        PlayerPrefs.SetInt(KEY_LEVELS_UNLOCKED, level);
    }


    public int GetLevelProgress(int level) {
        return PlayerPrefs.GetInt(KEY_LEVEL_PROGRESS + level.ToString());
    }
    public void SetLevelProgress(int level, int levelProgress){
        PlayerPrefs.SetInt(KEY_LEVEL_PROGRESS + level.ToString(), levelProgress);
    }
    /// <summary>
    /// Writes the keys directly instead of through the setters: 4 locations, 60 levels, and
    /// progress 4 on all 90 level keys, including those above level 60.
    /// </summary>
    void CheatUnlockIAll() {
        PlayerPrefs.SetInt(KEY_LOCATIONS_UNLOCKED, 4);
        PlayerPrefs.SetInt(KEY_LEVELS_UNLOCKED, 60);

        for (int i = 1; i <= MAX_LEVELS; i++) {
            PlayerPrefs.SetInt(KEY_LEVEL_PROGRESS + i.ToString(), 4);
        }

    }

    public int GetLevelProgressObjective(int level, int objective) {
        // Level 7, objective 2 reads level_progress_objective_7_2; ResetGame seeds objectives 1 to
        // 3 only, so other objective numbers read 0.
        return PlayerPrefs.GetInt(KEY_LEVEL_PROGRESS_OBJECTIVE + level.ToString() + "_" + objective.ToString());
    }
    public void SetLevelProgressObjective(int level, int objective, int progress) {
        PlayerPrefs.SetInt(KEY_LEVEL_PROGRESS_OBJECTIVE + level.ToString() + "_" + objective.ToString(), progress);
    }
    
    
    
    public int GetTotalStarsCollected() {
        return PlayerPrefs.GetInt(KEY_TOTAL_STARS_COLLECTED);
    }
    /// <summary>
    /// Read-modify-write with no bounds: a negative argument lowers the total and can take it below
    /// zero. The coin, trophy, hint, charger, spin and scoreboard adders follow the same pattern.
    /// </summary>
    public void AddTotalStarsCollectedBy(int starsCollected) {
        int starsCollectedPrevious = GetTotalStarsCollected();
        
        PlayerPrefs.SetInt(KEY_TOTAL_STARS_COLLECTED, starsCollectedPrevious + starsCollected);
    }


    public int GetTotalCoinsCollected() {
        return PlayerPrefs.GetInt(KEY_TOTAL_COINS_COLLECTED);
    }
    public void AddTotalCoinsCollectedBy(int coinsCollected) {
        int coinsCollectedPrevious = GetTotalCoinsCollected();
        PlayerPrefs.SetInt(KEY_TOTAL_COINS_COLLECTED, coinsCollectedPrevious + coinsCollected);
    }
    
    
    
    public int GetTotalTrophiesCollected() {
        return PlayerPrefs.GetInt(KEY_TOTAL_TROPHIES_COLLECTED);
    }
    public void AddTotalTrophiesCollectedBy(int trophiesCollected) {
        int trophiesCollectedPrevious = GetTotalTrophiesCollected();
        PlayerPrefs.SetInt(KEY_TOTAL_TROPHIES_COLLECTED, trophiesCollectedPrevious + trophiesCollected);
    }
    
    
    
    
	public int GetHintsLeft() {
        return PlayerPrefs.GetInt(KEY_HINTS_LEFT);
    }
    public void AddHintsLeftBy(int hintsAdd) {
        int hintsLeftPrevious = GetHintsLeft();
        PlayerPrefs.SetInt(KEY_HINTS_LEFT, hintsLeftPrevious + hintsAdd);
    }
	public void SetHintsLeft(int hintsLeft) {
		PlayerPrefs.SetInt(KEY_HINTS_LEFT, hintsLeft);
	}

    public int GetLevelPlaying() {
        return PlayerPrefs.GetInt(KEY_LEVEL_PLAYING);
    }
	public void SetLevelPlaying(int level) { // -1 default
        PlayerPrefs.SetInt(KEY_LEVEL_PLAYING, level);
    }

    public string GetLevelReplaying() {
        return PlayerPrefs.GetString(KEY_LEVEL_REPLAYING);
    }
    public void SetLevelReplaying(string strLevel) { // a_1 default
        PlayerPrefs.SetString(KEY_LEVEL_REPLAYING, strLevel);
    }

    public int GetLevelReplayCount() {
        return PlayerPrefs.GetInt(KEY_LEVEL_REPLAY_COUNT);
    }
    public void SetLevelReplayCount(int count) { // 0 default, 2: replayed level min twice to ask for fb login
        PlayerPrefs.SetInt(KEY_LEVEL_REPLAY_COUNT, count);
    }

    public int GetBatteryCharger() {
        return PlayerPrefs.GetInt(KEY_BATTERY_CHARGER);
    }
    public void AddBatteryChargerBy(int chargerAdd) {
        int chargerCount = GetBatteryCharger();
        PlayerPrefs.SetInt(KEY_BATTERY_CHARGER, chargerCount + chargerAdd);
    }
	public void SetBatteryCharger(int chargerValue) {
		PlayerPrefs.SetInt(KEY_BATTERY_CHARGER, chargerValue);
	}


    // Invisible coins are 1, 2, 3 - here left ID is given as 0
    public int GetInvisibleCoinCollected(int level, int objective, int ID) {
        // Objective and ID are joined with no separator: level 5, objective 2, ID 3 reads
        // coin_invisible5_23. An absent key reads 0, so 1 from the setter is the only collected
        // value.
        return PlayerPrefs.GetInt(KEY_COIN_INVISIBLE + level.ToString() + "_" + objective.ToString() + ID.ToString());
    }
    /// <summary>
    /// Only ever writes 1; the flag returns to 0 only through ResetGame's DeleteAll.
    /// </summary>
    public void SetInvisibleCoinCollected(int level, int objective, int ID) {
        PlayerPrefs.SetInt(KEY_COIN_INVISIBLE + level.ToString() + "_" + objective.ToString() + ID.ToString(), 1);
    }

    public int GetMementoCollected(int level, int ID) {
        // Level 4, ID 2 reads memento4_2, a key that ResetGame never seeds, so it reads 0 until
        // the setter writes 1.
        return PlayerPrefs.GetInt(KEY_MEMENTO + level.ToString()+"_"+ID.ToString());
    }
    public void SetMementoCollected(int level, int ID) {
        PlayerPrefs.SetInt(KEY_MEMENTO + level.ToString() + "_" + ID.ToString(), 1);
    }

    public int GetBatteryChargedOnce() {
        return PlayerPrefs.GetInt(KEY_BATTERY_CHARGED_ONCE);
    }
    public void SetBatteryChargedOnce(int charged) {
        PlayerPrefs.SetInt(KEY_BATTERY_CHARGED_ONCE, charged);
    }

    public int GetSpinsLeft() {
        return PlayerPrefs.GetInt(KEY_SPINS_LEFT);
    }
    public void SetSpinsLeft(int count) {
        PlayerPrefs.SetInt(KEY_SPINS_LEFT, count);
    }
    public void AddSpinsLeftBy(int spinsAdd) {
        int spinsCount = GetSpinsLeft();
        PlayerPrefs.SetInt(KEY_SPINS_LEFT, spinsCount + spinsAdd);
    }

    // Invisible volts are 1, 2, 3 - here left ID is given as 0
    public int GetVoltCollected(int level, int objective, int ID) {
        // Same key layout as the invisible coins under the collectable_volts prefix: level 5,
        // objective 2, ID 3 reads collectable_volts5_23.
        return PlayerPrefs.GetInt(KEY_COLLECTABLE_VOLTS + level.ToString() + "_" + objective.ToString() + ID.ToString());
    }
    public void SetVoltCollected(int level, int objective, int ID) {
        PlayerPrefs.SetInt(KEY_COLLECTABLE_VOLTS + level.ToString() + "_" + objective.ToString() + ID.ToString(), 1);
    }
    
    
    /// <summary>
    /// Seeded to 1 only by FirstRun; after a later ResetGame the key is gone and this returns 0, as
    /// does GetMusicStatus.
    /// </summary>
    public int GetSfxStatus() {
        return PlayerPrefs.GetInt(KEY_SFX_STATUS);
    }
    public void SetSfxStatus(int status) {
        PlayerPrefs.SetInt(KEY_SFX_STATUS, status);
    }
    
    public int GetMusicStatus() {
        return PlayerPrefs.GetInt(KEY_MUSIC_STATUS);
    }
    public void SetMusicStatus(int status) {
        PlayerPrefs.SetInt(KEY_MUSIC_STATUS, status);
    }


    /// <summary>
    /// The six avatar selections (male and female hair, eye and neck) are separate keys, each reset
    /// to 0 by ResetGame.
    /// </summary>
    public int GetMaleHair()
    {
        return PlayerPrefs.GetInt(KEY_MALE_HAIR);
    }
    public void SetMaleHair(int num)
    {
        PlayerPrefs.SetInt(KEY_MALE_HAIR, num);
    }

    public int GetMaleEye()
    {
        return PlayerPrefs.GetInt(KEY_MALE_EYE);
    }
    public void SetMaleEye(int num)
    {
        PlayerPrefs.SetInt(KEY_MALE_EYE, num);
    }

    public int GetMaleNeck()
    {
        return PlayerPrefs.GetInt(KEY_MALE_NECK);
    }
    public void SetMaleNeck(int num)
    {
        PlayerPrefs.SetInt(KEY_MALE_NECK, num);
    }

    public int GetFemaleHair()
    {
        return PlayerPrefs.GetInt(KEY_FEMALE_HAIR);
    }
    public void SetFemaleHair(int num)
    {
        PlayerPrefs.SetInt(KEY_FEMALE_HAIR, num);
    }

    public int GetFemaleEye()
    {
        return PlayerPrefs.GetInt(KEY_FEMALE_EYE);
    }
    public void SetFemaleEye(int num)
    {
        PlayerPrefs.SetInt(KEY_FEMALE_EYE, num);
    }

    public int GetFemaleNeck()
    {
        return PlayerPrefs.GetInt(KEY_FEMALE_NECK);
    }
    public void SetFemaleNeck(int num)
    {
        PlayerPrefs.SetInt(KEY_FEMALE_NECK, num);
    }

	/// <summary>
	/// Returns 1 once SetHairPackBought has run for that index, otherwise 0; the eye and neck pairs
	/// below work the same way.
	/// </summary>
	public int GetHairPackBought (int hairNum) {
		return PlayerPrefs.GetInt (KEY_HAIR_PACK_BOUGHT + hairNum.ToString ());
	}

	public void SetHairPackBought (int hairNum) {
		PlayerPrefs.SetInt (KEY_HAIR_PACK_BOUGHT + hairNum.ToString (), 1);
	}

	public int GetEyePackBought (int eyeNum) {
		return PlayerPrefs.GetInt (KEY_EYE_PACK_BOUGHT + eyeNum.ToString ());
	}
	
	public void SetEyePackBought (int eyeNum) {
		PlayerPrefs.SetInt (KEY_EYE_PACK_BOUGHT + eyeNum.ToString (), 1);
	}

	public int GetNeckPackBought (int neckNum) {
		return PlayerPrefs.GetInt (KEY_NECK_PACK_BOUGHT + neckNum.ToString ());
	}
	
	public void SetNeckPackBought (int neckNum) {
		PlayerPrefs.SetInt (KEY_NECK_PACK_BOUGHT + neckNum.ToString (), 1);
	}

    /// <summary>
    /// PlayerPrefs has no 64-bit type, so the ToBinary value, which keeps the local-time kind, is
    /// saved as decimal text; long.Parse followed by DateTime.FromBinary recovers it.
    /// </summary>
    public void SaveCurrentDateTime() {
        PlayerPrefs.SetString(KEY_DATE_TIME, DateTime.Now.ToBinary().ToString());
    }



    /// <summary>
    /// The setter only ever writes 1; ResetGame is the only path back to 0.
    /// </summary>
    public int GetLevelSetUnlocked(int set) {
        return PlayerPrefs.GetInt(KEY_LEVEL_SET_UNLOCKED + set.ToString());
    }
    public void SetLevelSetUnlocked(int set) {
        PlayerPrefs.SetInt(KEY_LEVEL_SET_UNLOCKED + set.ToString(), 1);
    }

    public int GetMementoStatus(int memento_num) {
        return PlayerPrefs.GetInt(KEY_MEMENTO_STATUS + memento_num.ToString());
    }
    public void SetMementoStatus(int memento_num, int status) {
        PlayerPrefs.SetInt(KEY_MEMENTO_STATUS + memento_num.ToString(), status);
    }

    public int GetTutorialStage() {
        return PlayerPrefs.GetInt(KEY_TUTORIAL_STAGE);
    }
    public void SetTutorialStage(int stage) {
        PlayerPrefs.SetInt(KEY_TUTORIAL_STAGE, stage);
    }


    public int GetNewLocationUnlocked() {
        return PlayerPrefs.GetInt(KEY_NEW_LOCATION_UNLOCKED);
    }
    public void SetNewLocationUnlocked(int status) {
        PlayerPrefs.SetInt(KEY_NEW_LOCATION_UNLOCKED, status);
    }


    public int GetMementoPicked() {
        return PlayerPrefs.GetInt(KEY_MEMENTO_PICKED);
    }
    public void SetMementoPicked(int picked) {
        PlayerPrefs.SetInt(KEY_MEMENTO_PICKED, picked);
    }


    public int GetPreviousLevelToSet(int set) {
        return PlayerPrefs.GetInt(KEY_PREVIOUS_LEVEL_OF_SET + set.ToString());
    }
    public void SetPreviousLevelToSet(int set, int status) {
        PlayerPrefs.SetInt(KEY_PREVIOUS_LEVEL_OF_SET + set.ToString(), status);
    }


    /// <summary>
    /// Awake writes 0 here on every launch, so a value set through the setter lasts only until the
    /// next start.
    /// </summary>
    public int GetNewLevelUnlocked() {
        return PlayerPrefs.GetInt(KEY_NEW_LEVEL_UNLOCKED);
    }
    public void SetNewLevelUnlocked(int status) {
        PlayerPrefs.SetInt(KEY_NEW_LEVEL_UNLOCKED, status);
    }

    public int GetTipNumber() {
        return PlayerPrefs.GetInt(KEY_TIP_NUMBER);
    }
    public void SetTipNumber(int tipNumber) {
        PlayerPrefs.SetInt(KEY_TIP_NUMBER, tipNumber);
    }

    public int GetFBLoggedOnce() {
        return PlayerPrefs.GetInt(KEY_FB_LOGGED_ONCE);
    }
    public void SetFBLoggedOnce(int logged) {
        PlayerPrefs.SetInt(KEY_FB_LOGGED_ONCE, logged);
    }

    public int GetGPGLoggedOnce() {
        return PlayerPrefs.GetInt(KEY_GPG_LOGGED_ONCE);
    }
    public void SetGPGLoggedOnce(int logged) {
        PlayerPrefs.SetInt(KEY_GPG_LOGGED_ONCE, logged);
    }

    /// <summary>
    /// Kept across ResetGame; a first install starts it at 1.
    /// </summary>
    public int GetReviewLater() {
        return PlayerPrefs.GetInt(KEY_REVIEW_LATER);
    }
    public void SetReviewLater(int review) {
        PlayerPrefs.SetInt(KEY_REVIEW_LATER, review);
    }

    public int GetScoreboardShowCount() {
        return PlayerPrefs.GetInt(KEY_SCOREBOARD_SHOW_COUNT);
    }
    public void AddScoreboardShowCountBy(int countToAdd) {
        int count = GetScoreboardShowCount();
        PlayerPrefs.SetInt(KEY_SCOREBOARD_SHOW_COUNT, count + countToAdd);
    }

    // ApplicationGlobals.Language (English = 0)
    public int GetLanguage() {
        return PlayerPrefs.GetInt(KEY_LANGUAGE);
    }
    public void SetLanguage(int language) {
        PlayerPrefs.SetInt(KEY_LANGUAGE, language);
    }

    /// <summary>
    /// Kept across ResetGame, so a purchase survives a progress wipe; GetIAPStarterPack and
    /// GetGPGUserCancel are kept the same way.
    /// </summary>
    public int GetIAPNoAds() {
        return PlayerPrefs.GetInt(KEY_IAP_NOADS);
    }
    public void SetIAPNoAds(int status) {
        // 1 when no-ads is bought, 0 while ads show
        PlayerPrefs.SetInt(KEY_IAP_NOADS, status);
    }

    /// <summary>
    /// Both spin reminder ids are kept across ResetGame, together with the missing-charge id.
    /// </summary>
    public int GetNotificationSpinTimer() {
        return PlayerPrefs.GetInt(KEY_NOTIFICATION_SPIN_TIMER);
    }
    public void SetNotificationSpinTimer(int notificationID) {
        PlayerPrefs.SetInt(KEY_NOTIFICATION_SPIN_TIMER, notificationID);
    }
    
    public int GetNotificationSpinDaily() {
        return PlayerPrefs.GetInt(KEY_NOTIFICATION_SPIN_DAILY);
    }
    public void SetNotificationSpinDaily(int notificationID) {
        PlayerPrefs.SetInt(KEY_NOTIFICATION_SPIN_DAILY, notificationID);
    }

    public int GetIAPStarterPack() {
        return PlayerPrefs.GetInt(KEY_IAP_STARTERPACK);
    }
    public void SetIAPStarterpack(int status) {
        PlayerPrefs.SetInt(KEY_IAP_STARTERPACK, status);
    }
    
    public int GetGPGUserCancel() {
        return PlayerPrefs.GetInt(KEY_GPG_USER_CANCEL);
    }
    public void SetGPGUserCancel(int status) {
        PlayerPrefs.SetInt(KEY_GPG_USER_CANCEL, status);
    }
}
