/*
 * Runs a spin wheel that spends one stored spin per turn, animates the wheel, and converts where
 * it stops into hints, charge or extra spins through GameProgress. Update polls every third frame.
 * Once the last spin is used and 30 minutes have passed since then, it grants one free spin, and
 * while the wheel screen is open it shows a countdown. Opening and closing the screen go through
 * Menu's click delay and a Whitescreen transition. The string-started SpinWheel coroutine shares
 * m_wheelSpinning and m_lastDate with Update, so refills and the countdown pause mid-spin. Local
 * notifications remind the player when a spin is ready.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class SpinsManager : MonoBehaviour
{
    private const int FIRST_SPIN_TIME = 900; //15 mins
    private const int SECOND_SPIN_TIME = 3600; //1 hour
    private const int THIRD_SPIN_TIME = 10800; //3 hours
    /// <summary>
    /// Seconds after the last spin is used before Update grants one free spin; it is also the delay
    /// for the spin-timer notification.
    /// </summary>
    private const double NEXT_SPIN_INTERVAL = 1800; //half hour

    /// <summary>
    /// 86400 seconds, the delay for the daily reminder notification (type 2).
    /// </summary>
    private const double DAILY_SPIN_NOTIFICATION_INTERVAL = 60 * 60 * 24;

    public GameObject m_exclaim_GO;
    public GameProgress m_gameProgressScript;
    /// <summary>
    /// Set to DateTime.Now on each refill check in Update and compared against m_lastDate.
    /// </summary>
    private DateTime m_currentDate;
    public GameObject m_spinWheelScreen_GO;
    public GameObject m_wheel_GO;
    public bool m_wheelSpinning;
    public Text m_txtSpins;
    public Text m_txtHints;
    public Text m_txtVolts;
    public bool m_spinWheelShown;
    public Button m_btnCancel;

    public Menu m_menuScript;

    public Animator m_animGlowDots;
    public Animator m_animPointer;
    public Animator m_animCount;

    public Animator m_animBtnSpin;

    public GameObject m_BG_GO;
    public GameObject m_whitescreen_GO;

    public GameObject m_btnSpinMain_GO;
    public GameObject m_btnSpin_GO;

    public GameObject m_fxCharge1_GO;
    public GameObject m_fxHelp_GO;
    public GameObject m_fxSpins1_GO;
    public GameObject m_fxSpins2_GO;

    public Text m_textTImeLeft;
    public Button m_btnSpin;
    /// <summary>
    /// Moment the player ran out of spins, used as the start of the 30-minute refill countdown. It
    /// is loaded from PlayerPrefs in Start and reset in SpinWheel.
    /// </summary>
    private DateTime m_lastDate;
    public GameObject m_spinsCount_GO;
    public GameObject m_fxNoReward_GO;

    private float m_nextFreeSpinDeltaTime = 100000f;
    private string m_strTimeToNextSpin = "Next spin\n";

    /// <summary>
    /// Static, so it survives scene reloads for the life of the process, and the daily reminder is
    /// scheduled at most once per app run.
    /// </summary>
    static bool m_notificationSpinDailyAlready = false;

    // Singleton Instance
    private static SpinsManager instance;
    public static SpinsManager Instance {
        get {
            return instance;
        }
        private set {
            instance = value;
        }
    }

    /* Full Resets on restarting app */

	void Awake ()
    {
        // Assigned in Awake so other scripts can reach Instance from their own Start.
        Instance = this;
	}

    void Start()
    {
        // The saved date is a string holding a DateTime.ToBinary value, so it is parsed to a long
        // before FromBinary rebuilds the date.
        m_lastDate = System.DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(GameProgress.KEY_DATE_TIME)));

        if (!m_notificationSpinDailyAlready)
        {
            m_notificationSpinDailyAlready = true;
            //schedule notification
            ScheduleNotification(2); //Notification type for spin daily.
        }
    }

    void Update()
    {
        //To optimize, of every 3 frames update
        if (Time.frameCount % 3 == 0)
        {
            // Read before any refill below, so a spin granted this frame only turns on the exclaim
            // icon and spin button on a later polling frame.
            int spinsLeft = m_gameProgressScript.GetSpinsLeft();

            if (spinsLeft == 0 && !m_wheelSpinning)
            {
                m_exclaim_GO.SetActive(false);
                m_currentDate = System.DateTime.Now;
                TimeSpan difference = m_currentDate.Subtract(m_lastDate);

                // Example: with 1800 or more seconds elapsed, one spin is added; with 600 elapsed,
                // the countdown shows the remaining 1200 seconds.
                if (difference.TotalSeconds >= NEXT_SPIN_INTERVAL)
                {
                    UpdateSpinsLeftBy(1);
                }
                else if (m_spinWheelShown)
                {
                    //show timetonextspin
                    m_textTImeLeft.gameObject.SetActive(true);
                    UpdateTImeLeft(difference.TotalSeconds);

                }
            }

            //failsafe
            if (spinsLeft > 0 && !m_exclaim_GO.activeSelf)
            {
                m_exclaim_GO.SetActive(true);
                m_btnSpin.interactable = true;
                m_textTImeLeft.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Type 1 is the 30-minute spin timer and type 2 the daily reminder. Each type keeps one stored
    /// notification ID in GameProgress. The new notification is scheduled first, then the
    /// previously stored ID of the same type is cancelled, and the new ID replaces it. This leaves
    /// at most one pending notification per type from this code.
    /// </summary>
    private void ScheduleNotification(int type)
    {
        int delay = (int)NEXT_SPIN_INTERVAL;
        if (type == 2)
        {
            delay = (int)DAILY_SPIN_NOTIFICATION_INTERVAL;
        }
        // -1 is passed as the repeat interval, so the notification is scheduled without a repeat.
        int repeatInterval = -1;
        int instanceID = Prime31.EtceteraAndroid.scheduleNotification(delay, "Your Spin is Ready!!", "Come spin the wheel and test your luck", "Come spin the wheel and test your luck", "Come spin the wheel and test your luck", "small_icon", "large_icon", repeatInterval);

        if (type == 1)
        {
            //before overwriting cancel it
            Prime31.EtceteraAndroid.cancelNotification(m_gameProgressScript.GetNotificationSpinTimer());
            m_gameProgressScript.SetNotificationSpinTimer(instanceID);
        }
        else
        {
            //before overwriting cancel it
            Prime31.EtceteraAndroid.cancelNotification(m_gameProgressScript.GetNotificationSpinDaily());
            m_gameProgressScript.SetNotificationSpinDaily(instanceID);
        }
    }

    /// <summary>
    /// Splits the remaining seconds into zero-padded hours, minutes and seconds. Example: 600
    /// seconds elapsed leaves 1200, giving 0 hours and 20 minutes with 0 seconds left, shown as "00
    /// : 20: 00" under the localised caption.
    /// </summary>
    void UpdateTImeLeft(double timeElapsed)
    {
        //Calculate remaining time
        double timeLeftSeconds = NEXT_SPIN_INTERVAL - timeElapsed;

        float hours = (float)timeLeftSeconds / 3600f;
        if (hours < 1) 
        { 
            hours = 0; 
        }
        else
        {
            hours = Mathf.FloorToInt(hours);
        }
        timeLeftSeconds -= hours * 3600f;

        float mins = (float)timeLeftSeconds / 60f;
        if (mins < 1)
        {
            mins = 0;
        }
        else
        {
            mins = Mathf.FloorToInt(mins);
        }
        timeLeftSeconds -= mins * 60f;

        float seconds = Mathf.FloorToInt((float)timeLeftSeconds % 60);

        string strHour = ((hours < 10) ? "0" + hours.ToString() : hours.ToString());
        string strMin = ((mins < 10) ? "0" + mins.ToString() : mins.ToString());
        string strSec = ((seconds < 10) ? "0" + seconds.ToString() : seconds.ToString());

        m_textTImeLeft.text = LocalisationManager.Instance.m_strTimeToNextSpin + "\n" + strHour + " : " + strMin + ": " + strSec;
    }

    /// <summary>
    /// Writes the new count through GameProgress and refreshes the labels only while the wheel
    /// screen is open.
    /// </summary>
    void UpdateSpinsLeftBy(int spinsToChange)
    {
        int currentSpins = m_gameProgressScript.GetSpinsLeft();
        int newSpins = currentSpins + spinsToChange;
        m_gameProgressScript.SetSpinsLeft(newSpins);

        //Update display if UI open
        if (m_spinWheelShown)
        {
            UpdateDisplay();
        }
    }

    void SetDeltaTimeNextFreeSpin()
    {
        int spinsLeft = m_gameProgressScript.GetSpinsLeft();
        switch (spinsLeft)
        {
            case 0:
                m_nextFreeSpinDeltaTime = FIRST_SPIN_TIME;
                break;
            case 1:
                m_nextFreeSpinDeltaTime = SECOND_SPIN_TIME;
                break;
            case 2:
                m_nextFreeSpinDeltaTime = THIRD_SPIN_TIME;
                break;
            case 3:
                m_nextFreeSpinDeltaTime = 100000;
                break;
        }
    }

    public void OnSpinMainmenuClick()
    {
        m_menuScript.ClickCommonAction(m_btnSpinMain_GO);
        // The string passed to Invoke must match the method name exactly, or the delayed call
        // silently does nothing.
        Invoke("InvokeOnSpinMainmenuClick", m_menuScript.INVOKE_BUTTON_DELAY);
    }

    void InvokeOnSpinMainmenuClick()
    {
        m_menuScript.m_animBottomPan.SetTrigger("out");
        UpdateDisplay();
        m_spinWheelShown = true;
        m_wheelSpinning = false;
        m_btnCancel.interactable = true;

        // The screen type is set before the white screen is activated, so the value is in place
        // when that object turns on. Type 1 is used for opening and type 2 for closing.
        Whitescreen.m_screenType = 1;
        m_whitescreen_GO.SetActive(true);
    }

    public void ShowSpinscreen()
    {
        m_spinWheelScreen_GO.SetActive(true);
        m_BG_GO.SetActive(false);
        // Started by name so that SpinWheel can stop it with StopCoroutine("AnimatePointer").
        StartCoroutine("AnimatePointer");
        AudioManagerMenu.Instance.PlaySpinwheelEntry();
    }

    /// <summary>
    /// Plays a short half-speed rotate, then returns the pointer to idle. The first trigger waits
    /// for the end of the frame.
    /// </summary>
    IEnumerator AnimatePointer()
    {
        m_animPointer.speed = 0.5f;

        yield return new WaitForEndOfFrame();
        m_animPointer.SetTrigger("rotate");
        yield return new WaitForSeconds(0.1f);
        m_animPointer.SetTrigger("idle");
    }

    public void OnClickSpinBtn()
    {
        // The button component may still receive clicks while non-interactable, so the flag is
        // checked here as well.
        if (!m_btnSpin.interactable)
        {
            return;
        }

        if (!m_wheelSpinning)
        {
            StartCoroutine("SpinWheel");
        }
    }

    public void OnClickSpinCancel()
    {
        m_menuScript.ClickCommonAction(m_btnCancel.gameObject);
        // The target name matches InvokeOnClickSpinCance exactly; renaming either one breaks the
        // delayed close.
        Invoke("InvokeOnClickSpinCance", m_menuScript.INVOKE_BUTTON_DELAY);
    }

    public void InvokeOnClickSpinCance()
    {
        m_spinWheelShown = false;
        // Stopping by string only works because SpinWheel is started with
        // StartCoroutine("SpinWheel"). A spin stopped here has already deducted its spin and
        // grants no reward.
        StopCoroutine("SpinWheel");

        //slide out whitescreen - type 2
        Whitescreen.m_screenType = 2;
        m_whitescreen_GO.SetActive(true);

        //reset wheelspinning bool
        m_wheelSpinning = false;
    }

    public void HideSpinscreen()
    {
        m_spinWheelScreen_GO.SetActive(false);
        m_BG_GO.SetActive(true);
        m_menuScript.m_animBottomPan.SetTrigger("in");
    }

    /// <summary>
    /// Deducts a spin, then rotates the wheel at a random speed of 2.5 to 4 for 6 to 6.5 seconds.
    /// After 2 to 2.5 seconds it eases the speed linearly to zero. The final z angle then picks one
    /// of twelve 30-degree segments and awards its prize. The cancel button stays disabled for the
    /// whole spin.
    /// </summary>
    IEnumerator SpinWheel()
    {
        m_wheelSpinning = true;
        //set cancel button false here
        m_btnCancel.interactable = false;
        //press spin btn
        m_animBtnSpin.SetTrigger("press");

        //manage spins left
        bool activateTimer = false;
        int spinsLeft = m_gameProgressScript.GetSpinsLeft();
        // When this spin uses the last one, the spin button is disabled now, and the refill timer
        // and notification start once the wheel stops.
        if (spinsLeft - 1 == 0)
        {
            activateTimer = true;
            m_btnSpin.interactable = false;
        }
        UpdateSpinsLeftBy(-1);
        UpdateDisplay();

        //sfx spinner on
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        AudioManagerMenu.Instance.SetSpinWheelVolume(1f);
        AudioManagerMenu.Instance.PlaySpinWheel();

        //glow dots spin
        m_animGlowDots.SetTrigger("spin");
        //pointer rotate
        StopCoroutine("AnimatePointer");
        m_animPointer.speed = 1f;
        m_animPointer.SetTrigger("rotate");

        //start spin charge
        float startSpeed = UnityEngine.Random.Range(2.5f, 4f);
        float speed = startSpeed;
        float timeElapsed = 0;
        float totalTime = 6f + UnityEngine.Random.Range(0f, 0.5f);
        float dampTimeStart = 2f + UnityEngine.Random.Range(0f, 0.5f); //time after which the wheels starts to slow

        RectTransform rect = m_wheel_GO.GetComponent<RectTransform>();

        float speedPointer = 1f;

        while (timeElapsed <= totalTime)
        {
            timeElapsed += Time.deltaTime;

            Vector3 angle = rect.eulerAngles;
            // The angle decreases, so the wheel turns clockwise by speed × 200 degrees per second.
            angle.z -= speed * Time.deltaTime * 200; //changed from 300 'coz too fast
            rect.eulerAngles = angle;

            if (timeElapsed >= dampTimeStart)
            {
                // lerp runs from 0 at dampTimeStart to about 1 at totalTime, fading both wheel
                // speed and volume. The pointer animation speed is floored at 0.3.
                float lerp = (timeElapsed - dampTimeStart) / (totalTime - dampTimeStart);
                speed = Mathf.Lerp(startSpeed, 0, lerp);
                AudioManagerMenu.Instance.SetSpinWheelVolume(1f - lerp);
                speedPointer = 1f - lerp;
                speedPointer = speedPointer <= 0.3f ? 0.3f : speedPointer;
                m_animPointer.speed = speedPointer;
            }

            yield return null;
        }

        m_animPointer.SetTrigger("idle");

        //Wheel stops spinning!
        AudioManagerMenu.Instance.SetSpinWheelVolume(0f);

        //find landed segment
        Vector3 finalAngle = rect.eulerAngles;
        float rot = finalAngle.z;
        // Maps the clockwise angle to a segment from 1 to 12. Example: rot 350 gives (10 / 30) + 1
        // = 1.33, which is segment 1; rot 15 gives 345 / 30 + 1 = 12.5, which is segment 12.
        int rewardNum = (int)Mathf.Floor((360 - rot) / 30f + 1);
        //update game rewards
        string strColor = string.Empty;
        int rewardAmountToAdd = 0;
        // Segments 2 and 9 give one hint, and segments 3, 5 and 8 give one charge. Segments 1 and
        // 6 give one spin, and 11 gives two spins. Segments 4, 7, 10 and 12 give nothing. The
        // color names the glow-dot trigger.
        switch (rewardNum)
        {
            case 1:
                rewardAmountToAdd = 1;
                strColor = "blue";
                Fx_Spins_1();
                break;
            case 2:
                rewardAmountToAdd = 1;
                strColor = "blue";
                Fx_Hints_1();
                break;
            case 3:
                rewardAmountToAdd = 1;
                strColor = "green";
                Fx_Charge_1();
                break;
            case 4:
                rewardAmountToAdd = 0;
                strColor = "blue";
                Fx_NoReward();
                break;
            case 5:
                rewardAmountToAdd = 1;
                strColor = "red";
                Fx_Charge_1();
                break;
            case 6:
                rewardAmountToAdd = 1;
                strColor = "green";
                Fx_Spins_1();
                break;
            case 7:
                rewardAmountToAdd = 0;
                strColor = "yellow";
                Fx_NoReward();
                break;
            case 8:
                rewardAmountToAdd = 1;
                strColor = "red";
                Fx_Charge_1();
                break;
            case 9:
                rewardAmountToAdd = 1;
                strColor = "yellow";
                Fx_Hints_1();
                break;
            case 10:
                rewardAmountToAdd = 0;
                strColor = "blue";
                Fx_NoReward();
                break;
            case 11:
                rewardAmountToAdd = 2;
                strColor = "green";
                Fx_Spins_2();
                break;
            case 12:
                rewardAmountToAdd = 0;
                strColor = "violet";
                Fx_NoReward();
                break;
        }
        //glow dot lerp fade to random color
        m_animGlowDots.SetTrigger(strColor);

        // The category chosen here must agree with the switch above, because the amount comes from
        // there.
        if (rewardNum == 2 || rewardNum == 9)
        {
            AudioManagerMenu.Instance.PlayPopupWindow();
            m_gameProgressScript.AddHintsLeftBy(rewardAmountToAdd);
            m_animCount.SetTrigger("hints");
        }
        else if (rewardNum == 3 || rewardNum == 5 || rewardNum == 8)
        {
            AudioManagerMenu.Instance.PlaySpinwheelVoltage();
            m_gameProgressScript.AddBatteryChargerBy(rewardAmountToAdd);
            m_animCount.SetTrigger("volts");
        }
        else if (rewardNum == 4 || rewardNum == 7 || rewardNum == 10 || rewardNum == 12)
        {
            AudioManagerMenu.Instance.PlaySpinwheelNoReward();
        }
        else
        {
            AudioManagerMenu.Instance.PlaySpinwheelCoin();
            m_gameProgressScript.AddSpinsLeftBy(rewardAmountToAdd);
        }

        UpdateDisplay();

        m_wheelSpinning = false;
        m_btnCancel.interactable = true;

        // The date is saved and m_lastDate reset only when this spin emptied the stock, so the
        // 30-minute refill counts from the end of this spin.
        if (activateTimer)
        {
            m_gameProgressScript.SaveCurrentDateTime();
            m_lastDate = System.DateTime.Now;

            ScheduleNotification(1); //Notification Type Spin Timer
        }
    }

    /// <summary>
    /// Each effect helper turns on one effect object and schedules DisableAllFx after 2 seconds.
    /// That call turns off all five effects.
    /// </summary>
    void Fx_Charge_1()
    {
        m_fxCharge1_GO.SetActive(true);
        Invoke("DisableAllFx", 2f);
    }

    void Fx_NoReward()
    {
        m_fxNoReward_GO.SetActive(true);
        Invoke("DisableAllFx", 2f);
    }

    void Fx_Hints_1()
    {
        m_fxHelp_GO.SetActive(true);
        Invoke("DisableAllFx", 2f);
    }

    void Fx_Spins_1()
    {
        m_fxSpins1_GO.SetActive(true);
        Invoke("DisableAllFx", 2f);
    }

    void Fx_Spins_2()
    {
        m_fxSpins2_GO.SetActive(true);
        Invoke("DisableAllFx", 2f);
    }

    void DisableAllFx()
    {
        m_fxCharge1_GO.SetActive(false);
        m_fxHelp_GO.SetActive(false);
        m_fxSpins1_GO.SetActive(false);
        m_fxSpins2_GO.SetActive(false);
        m_fxNoReward_GO.SetActive(false);
    }

    /// <summary>
    /// The spin button is interactable exactly when the stored spin count is nonzero, and a nonzero
    /// count also hides the countdown.
    /// </summary>
    void UpdateDisplay()
    {
        int spinsLeft = m_gameProgressScript.GetSpinsLeft();
        m_txtSpins.text = spinsLeft.ToString();
        if (spinsLeft != 0)
        {
            m_textTImeLeft.gameObject.SetActive(false);
        }

        if (spinsLeft == 0)
        {
            m_btnSpin.interactable = false;
        }
        else
        {
            m_btnSpin.interactable = true;
        }

        //update hints and batteryCharger text as well for animated version
        m_txtHints.text = m_gameProgressScript.GetHintsLeft().ToString();
        m_txtVolts.text = m_gameProgressScript.GetBatteryCharger().ToString();
    }

    public void SetUnlimitedSpins()
    {
        // Sets 10000 spins and hides the count display, so the refill and countdown paths in
        // Update stay inactive.
        m_gameProgressScript.SetSpinsLeft(10000); //IAP Buy unlimted spins
        m_exclaim_GO.SetActive(true);
        m_btnSpin.interactable = true;
        m_textTImeLeft.gameObject.SetActive(false);
        m_spinsCount_GO.SetActive(false);
    }
}
