/*
 * Drives one shared modal popup whose text and buttons depend on an integer ID from 1 to 14.
 * ShowPopup opens the panel, waits 0.4 s, then resets the buttons and fills in the text for that
 * ID. The yes button, after the menu's click delay, runs InvokeOnClickYes, which acts on the
 * stored m_ID and in most cases ends with HidePopup fading the panel out. m_ID and m_stage are the
 * state shared between showing and answering, and ID 1 uses m_stage to show two messages before it
 * closes. At Awake the script checks saved progress and opens at most one pending popup.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PopupWindow : MonoBehaviour
{
    public int m_ID;
    public int m_stage;
    public GameObject m_popup_GO;
    public GameObject m_yes_GO;
    public GameObject m_no_GO;
    public GameObject m_text_GO;
    public GameObject m_tutor_GO;
    public GameObject m_addCoins_GO;

    public Text m_text;
    public GameProgress m_gameProgressScript;
    public Animator m_animPopup;
    public Menu m_menuScript;
    public StoreScreen m_storeScreen;
    public bool m_isVisible;

    /// <summary>
    /// Only IDs 5 and 9 to 13 read these texts; the other IDs take their text from
    /// LocalisationManager.
    /// </summary>
    private string m_txt_ID_1_1 = "Congrats! You have successfully completed the tutorials";
    private string m_txt_ID_1_2 = "Now lets untangle the couple and unite them!";
    private string m_txt_ID_2 = "A new location is available !";
    private string m_txt_ID_3 = "To unlock this location, please finish all levels before this";
    private string m_txt_ID_4 = "This item requires more levels to get unlocked!";
    private string m_txt_ID_5_1 = "Would you like to unlock levels with ";
    private string m_txt_ID_5_2 = " coins ?";
    private string m_txt_ID_6 = "Congrats! You have collected a photograph and unlocked an achievement";
    private string m_txt_ID_7_1 = "Would you like to buy this item with ";
    private string m_txt_ID_7_2 = " coins ?";
    private string m_txt_ID_8 = "Are you sure you want to quit the game ?";
    private string m_txt_ID_9 = "No network connection";
    private string m_txt_ID_10 = "100 coins added !";
    private string m_txt_ID_11 = "Thank you for the purchase!";
    private string m_txt_ID_12 = "Billing not supported. Please try later.";
    private string m_txt_ID_13 = "Oops..could not fetch item list. Please try later.";
    private string m_txt_ID_14 = "Spins were collected. You can spin the wheel anytime !";

	public static PopupWindow Instance {get; private set;}
    void Awake()
    {
        Instance = this;
        // Runs from Awake, so a pending popup starts opening as soon as this object wakes.
        CheckPopupAtStart();
    }

    // shows a pending popup when the menu starts
    private void CheckPopupAtStart()
    {
        // The else-if chain sets the priority: tutorial beats new location, which beats picked
        // memento, which beats collected spins, so at most one popup appears per start.
        if (m_gameProgressScript.GetTutorialStage() == 1)
        {
            // The 50-coin reward and the move to stage 2 happen together, so neither happens again
            // and the tutorial popup does not return at the next start.
            m_gameProgressScript.AddTotalCoinsCollectedBy(50);
            m_gameProgressScript.SetTutorialStage(2);
            StartCoroutine(ShowPopup(1));
        }
        else if (m_gameProgressScript.GetNewLocationUnlocked() == 1)
        {
            StartCoroutine(ShowPopup(2));
        }
        else if (m_gameProgressScript.GetMementoPicked() == 1)
        {
            StartCoroutine(ShowPopup(6));
        }
        else if (GameProgress.m_spinCollected && (m_gameProgressScript.GetLevelsUnlocked() < 7))
        {
            StartCoroutine(ShowPopup(14));
        }
        // Cleared whether or not its popup was chosen, so collected spins are considered only at
        // this one check.
        GameProgress.m_spinCollected = false;
    }

    void InvokeLevel1UnlockFX()
    {
        m_menuScript.InvokeNewLevelUnlockFX();
    }

    public void OnClickYes()
    {
        m_menuScript.ClickCommonAction(m_yes_GO);
        Invoke("InvokeOnClickYes", m_menuScript.INVOKE_BUTTON_DELAY);
    }

    /// <summary>
    /// Dispatches on the m_ID stored by ShowPopup; an ID outside 1 to 14 does nothing and leaves
    /// the popup open.
    /// </summary>
    void InvokeOnClickYes()
    {
        switch (m_ID)
        {
            case 1:
                // The first yes swaps in the couple message and keeps the popup open. The second
                // closes it and starts the new-level effect 0.3 s later.
                if (m_stage == 1)
                {
                    m_stage = 2;
                    m_text.text = LocalisationManager.Instance.m_strPopupUniteCouple;
                }
                else
                {
                    StartCoroutine(HidePopup());
                    Invoke("InvokeLevel1UnlockFX", 0.3f);
                }
                break;

            case 2:
                // Clearing the saved flag keeps the new-location popup from returning at the next
                // start; the unlock effect plays only on the location page.
                m_gameProgressScript.SetNewLocationUnlocked(0);
                StartCoroutine(HidePopup());
                if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION)
                {
                    // Started by name, so it runs only while the method name matches this string.
                    StartCoroutine("LocationUnlockFX");
                }
                break;

            case 3:
                StartCoroutine(HidePopup());
                break;

            case 4:
                StartCoroutine(HidePopup());
                break;

            case 5:
                m_menuScript.UnlockLevelSet();
                StartCoroutine(HidePopup());
                break;

            case 6:
                // Clearing the saved flag keeps the photo popup from returning at the next start.
                m_gameProgressScript.SetMementoPicked(0);
                StartCoroutine(HidePopup());
                break;

            case 7:
                StartCoroutine(HidePopup());
                break;

            case 8:
                // Quitting happens only on Android; on other platforms yes does nothing and the
                // popup stays open.
                if (Application.platform == RuntimePlatform.Android)
                {
                    Application.Quit();
                }
                break;

            case 9:
                StartCoroutine(HidePopup());
                break;

            case 10:
                StartCoroutine(HidePopup());
                break;

            case 11:
                StartCoroutine(HidePopup());
                break;

            case 12:
                StartCoroutine(HidePopup());
                break;

            case 13:
                StartCoroutine(HidePopup());
                break;

            case 14:
                StartCoroutine(HidePopup());
                break;
        }
    }

    IEnumerator LocationUnlockFX()
    {
        // The sound and the LocationUnlockFx prefab from the Resources root come 0.1 s after yes,
        // and the instance is destroyed 2 s later. The prefab must exist there or Instantiate
        // fails.
        yield return new WaitForSeconds(0.1f);
        AudioManagerMenu.Instance.PlayLocationUnlock();
        GameObject GO = (GameObject)Instantiate(Resources.Load(@"LocationUnlockFx"));
        yield return new WaitForSeconds(2.0f);
        GameObject.Destroy(GO);
    }

    public void OnClickNo()
    {
        // No is handled at once, without the click action and the delay that yes goes through.
        AudioManagerMenu.Instance.PlayBtnClick();
        StartCoroutine(HidePopup());
    }

    /// <summary>
    /// Must be run with StartCoroutine; calling it directly only builds the iterator and shows
    /// nothing.
    /// </summary>
    public IEnumerator ShowPopup(int ID)
    {
        AudioManagerMenu.Instance.PlayPopupWindow();
        // m_ID is stored and the panel activated before the 0.4 s wait, and the buttons and text
        // are set only after it.
        m_ID = ID;        
        m_popup_GO.SetActive(true);
        m_isVisible = true;
        yield return new WaitForSeconds(0.4f);

        // These defaults apply to every ID (yes only, tutor shown, stage back to 1), and the cases
        // below change only what differs.
        m_yes_GO.SetActive(true);
        m_no_GO.SetActive(false);
        m_tutor_GO.SetActive(true);
        m_addCoins_GO.SetActive(false);
        m_stage = 1;
        switch (m_ID)
        {
            case 1:
                m_text.text = LocalisationManager.Instance.m_strPopupTutComplete;
                break;

            case 2:
                m_text.text = LocalisationManager.Instance.m_strPopupNewLocation;
                break;

            case 3:
                m_text.text = LocalisationManager.Instance.m_strPopupFinishLevels;
                break;

            case 4:
                m_text.text = LocalisationManager.Instance.m_strPopupMoreLevels;
                // On the level or location page, ID 4 replaces yes with an add-coins button plus
                // no; on other pages it keeps the plain yes.
                if ((m_menuScript.m_pageType == Menu.PAGE_TYPE.LEVEL_SELECTION) || 
                    (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION))
                {
                    m_yes_GO.SetActive(false);
                    m_addCoins_GO.SetActive(true);
                    m_no_GO.SetActive(true);
                }
                break;

            case 5:
                // With m_coinsForUnlock at 30, for example, the text reads "Would you like to
                // unlock levels with 30 coins ?".
                m_text.text = m_txt_ID_5_1 + m_menuScript.m_coinsForUnlock.ToString() + m_txt_ID_5_2;
                m_no_GO.SetActive(true);
                break;

            case 6:
                m_text.text = LocalisationManager.Instance.m_strPopupPhotoAchieve;
                break;

            case 7:
                m_no_GO.SetActive(true);
                break;

            case 8:
                m_text.text = LocalisationManager.Instance.m_strPopupQuitGame;
                m_no_GO.SetActive(true);
                break;

            case 9:
                m_text.text = m_txt_ID_9;
                break;

            case 10:
                m_text.text = m_txt_ID_10;
                break;

            case 11:
                m_text.text = m_txt_ID_11;
                break;

            case 12:
                m_text.text = m_txt_ID_12;
                break;

            case 13:
                m_text.text = m_txt_ID_13;
                break;

            case 14:
                m_text.text = LocalisationManager.Instance.m_strPopupSpinsCollected;
                break;
        }
        // The text object is activated last, after the message is in place.
        m_text_GO.SetActive(true);
    }

    public IEnumerator HidePopup()
    {
        // The visible flag drops at once, so it already reads closed during the 0.5 s fade.
        m_isVisible = false;
        m_text.text = string.Empty;
        m_text_GO.SetActive(false);
        m_yes_GO.SetActive(false);
        m_no_GO.SetActive(false);
        m_tutor_GO.SetActive(false);
        m_addCoins_GO.SetActive(false);
        m_animPopup.SetTrigger("hide");

        // The panel stays active for 0.5 s after the hide trigger so the animation can run before
        // SetActive(false).
        yield return new WaitForSeconds(0.5f);
        m_popup_GO.SetActive(false);
    }

    public void OnClickAddCoins()
    {
        StartCoroutine(HidePopup());
        // The store opens 0.15 s after the hide starts, through Menu.OnClickAchievPlusCoins.
        Invoke("InvokeStoreScreen", 0.15f);
    }

    private void InvokeStoreScreen()
    {
        m_menuScript.OnClickAchievPlusCoins();
    }
}
