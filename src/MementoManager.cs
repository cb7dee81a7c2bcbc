/*
 * Runs the memento (trophy) screen of the menu. A menu button opens it after a delayed click and a
 * whitescreen transition, and ShowMementoScreen sets up ten memento buttons from the status that
 * GameProgress saves for each number (0 inactive, 1 to collect, 2 found). Tapping a button
 * collects or enlarges that memento, and tapping a coin writes status 2 back. The static
 * GameProgress.m_achievementDone flag drives an exclamation marker: Start raises it and opening
 * the screen clears it. Delayed steps run through Invoke by method name, so renaming those methods
 * stops them without a compile error.
 */
using UnityEngine;
using UnityEngine.UI;

public class MementoManager : MonoBehaviour
{
    public GameObject m_mementoScreen_GO;
    public GameProgress m_gameProgressScript;
    public GameObject m_mementoFull_GO;
    public Menu m_menuScript;
    public GameObject m_whitescreen_GO;
    public GameObject m_BG_GO;
    /// <summary>
    /// Assigned only in ShowMementoFull, so OnClickMementoFull needs a memento to have been shown
    /// full first.
    /// </summary>
    Animator m_animMementoFull;
    public GameObject m_btnMemento_GO;
    public GameObject m_btnMementoBack_GO;
    public GameObject m_exclaim_GO;
    /// <summary>
    /// Set true on show and false when the back transition starts; HideMementoScreen leaves it
    /// unchanged.
    /// </summary>
    public bool m_isVisible;
    public Text m_txtTrophies;
	/// <summary>
	/// Set in Awake, so it holds the most recently awakened instance and is null before any Awake
	/// has run.
	/// </summary>
	public static MementoManager Instance {
		get;
		private set;
	}

    /// <summary>
    /// Only raises the marker; the marker and the flag are both lowered when the memento screen is
    /// opened.
    /// </summary>
    public void CheckMementoExclaim()
    {
        if (GameProgress.m_achievementDone == true)
        {
            m_exclaim_GO.SetActive(true);
        }
    }

	void Awake() {
		Instance = this;
    }

    void Start()
    {
        CheckMementoExclaim();
    }

    public void OnClickMementoButton()
    {
        m_menuScript.ClickCommonAction(m_btnMemento_GO);
        // The opening waits INVOKE_BUTTON_DELAY seconds after the shared click action, while the
        // location effects are switched off at once.
        Invoke("InvokeOnClickMementoButton", m_menuScript.INVOKE_BUTTON_DELAY);
        m_menuScript.SetLocUIFX_OFF();
    }

    void InvokeOnClickMementoButton()
    {
        // The screen type is stored before the whitescreen is activated, so the value is already
        // in place when that object enables.
        Whitescreen.m_screenType = 3;
        m_whitescreen_GO.SetActive(true);
        m_menuScript.m_animLocBottomPan.SetTrigger("out");
        m_exclaim_GO.SetActive(false);
        // Clearing the flag keeps the marker off at the next Start unless a new achievement sets
        // it again.
        GameProgress.m_achievementDone = false;
    }

    // START: Memento

    /// <summary>
    /// Shows the trophy screen.
    /// </summary>
    public void ShowMementoScreen()
    {
        m_isVisible = true;
        m_mementoScreen_GO.SetActive(true);
        m_mementoFull_GO.SetActive(false);
        // The background and the level-selection animation are hidden according to the current
        // page, and HideMementoScreen reverses the same choices.
        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION)
        {
            m_BG_GO.SetActive(false);
        }
        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LEVEL_SELECTION)
        {
            m_menuScript.m_animLevelSelection.SetTrigger("fade_out");
        }
        m_BG_GO.SetActive(false);

        int mementoStatus = -1;
		// Mementos are numbered 1 to 10, and each button's look is refreshed from its saved status
		// on every show.
		for (int i = 1; i <= 10; i++) {
            mementoStatus = m_gameProgressScript.GetMementoStatus(i);

			// Status 2 swaps in the real picture and status 1 shows the coin to collect; status 0
			// keeps the icon set up in the scene.
			if (mementoStatus == 2)           //2: found
            {
                ShowMementoActualIcon(i);
            }
            else if (mementoStatus == 1)      //1: to collect
            {
                ShowCoin(i);
            }
        }
    }

    /// <summary>
    /// Handles the on click trophy screen event.
    /// </summary>
    public void OnClickBackMementoScreen()
    {
        m_menuScript.ClickCommonAction(m_btnMementoBack_GO);
        Invoke("InvokeOnClickBackMementoScreen", m_menuScript.INVOKE_BUTTON_DELAY);
        // Only on the location page are the location effects turned back on, 0.2 s later.
        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION)
        {
            m_menuScript.InvokeLocUIFX_ON(0.2f);
        }
    }

    /// <summary>
    /// Ends the screen by clearing the visible flag and starting the whitescreen with type 4, which
    /// is set before activation as on the opening path.
    /// </summary>
    public void InvokeOnClickBackMementoScreen()
    {
        m_isVisible = false;
        Whitescreen.m_screenType = 4;
        m_whitescreen_GO.SetActive(true);
    }
    
    /// <summary>
    /// Handles the on click trophy screen event.
    /// </summary>
    public void OnClickBackMementoScreen_2()
    {
        // Runs the same transition as OnClickBackMementoScreen, but at once, without the common
        // click action or the button delay.
        InvokeOnClickBackMementoScreen();

        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION)
        {
            m_menuScript.InvokeLocUIFX_ON(0.2f);
        }
    }

    /// <summary>
    /// Hides the game object.
    /// </summary>
    public void HideMementoScreen()
    {
        // Both panels go inactive, the page-specific background or level animation returns, and
        // the bottom panel gets the "in" trigger that pairs with the "out" sent on opening.
        m_mementoScreen_GO.SetActive(false);
        m_mementoFull_GO.SetActive(false);
        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LOCATION_SELECTION)
        {
            m_BG_GO.SetActive(true);
        }
        if (m_menuScript.m_pageType == Menu.PAGE_TYPE.LEVEL_SELECTION)
        {
            m_menuScript.m_animLevelSelection.SetTrigger("fade_in");
        }
        m_menuScript.m_animLocBottomPan.SetTrigger("in");
    }

    /// <summary>
    /// Trophies selection event
    /// </summary>
    /// <param name="memento_num">Memento number.</param>
    public void OnClickMementoIcon(int memento_num)
    {
        int mementoStatus = m_gameProgressScript.GetMementoStatus(memento_num);
        // Status 0 ignores the tap; status 1 is collected first and then shown as found.
        if (mementoStatus == 0)               //not active
            return;

        if (mementoStatus == 1)               //to collect
        {
            HideCoin(memento_num);
            m_gameProgressScript.SetMementoStatus(memento_num, 2);
            // Updating the local copy as well lets the found branch below run in this same tap.
            mementoStatus = 2;
        }
        
        if (mementoStatus == 2)               //found
        {
            ShowMementoActualIcon(memento_num);

            ShowMementoFull(memento_num);
            AudioManagerMenu.Instance.PlayMemento();
        }
    }

    public void OnClickMementoFull()
    {
        AudioManagerMenu.Instance.PlayBtnClick();
        // The fade-out trigger gets 0.5 s before HideMementoFull deactivates the object, so the
        // animation plays first.
        m_animMementoFull.SetTrigger("fade_out");
        Invoke("HideMementoFull", 0.5f);
    }

    void HideMementoFull()
    {
        m_mementoFull_GO.SetActive(false);
    }

    void ShowMementoFull(int memento_num)
    {
        // Switching the object off and back on restarts it even when it is already open, so its
        // Animator starts again from its entry state.
        m_mementoFull_GO.SetActive(false);
        m_mementoFull_GO.SetActive(true);
        Image mementoImage = m_mementoFull_GO.GetComponent<Image>();
        // Sprites load by number from Resources: memento 3 uses Memento/M3, the same path
        // ShowMementoActualIcon uses for the small icon.
        mementoImage.sprite = Resources.Load<Sprite>(@"Memento/M"+memento_num.ToString());
        m_animMementoFull = m_mementoFull_GO.GetComponent<Animator>();
    }

    //found - change image
    void ShowMementoActualIcon(int memento_num)
    {
        // Find takes a child name under the screen, such as btn_memento_3. A missing child makes
        // .gameObject throw, so every button name must follow this pattern.
        GameObject mementoGo = m_mementoScreen_GO.transform.Find("btn_memento_" + memento_num.ToString()).gameObject;
        Image mementoImage = mementoGo.GetComponent<Image>();
        mementoImage.sprite = Resources.Load<Sprite>(@"Memento/M" + memento_num.ToString());
    }

    /// <summary>
    /// Shows the coin on a memento button
    /// </summary>
    /// <param name="memento_num">Memento number.</param>
    void ShowCoin(int memento_num)
    {
        // The coin is a child of the button, such as btn_memento_3/coin. ShowMementoScreen only
        // turns coins on, and HideCoin turns one off when it is collected.
        GameObject coinGO = m_mementoScreen_GO.transform.Find("btn_memento_" + memento_num.ToString()+"/coin").gameObject;
        coinGO.SetActive(true);
    }

    void HideCoin(int memento_num)
    {
        GameObject coinGO = m_mementoScreen_GO.transform.Find("btn_memento_" + memento_num.ToString() + "/coin").gameObject;
        coinGO.SetActive(false);
    }
    // END: Memento
}
