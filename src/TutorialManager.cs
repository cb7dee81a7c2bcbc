/*
 * Shows per-level tutorial content and keeps the batteries untappable while a tutorial panel is
 * up. CheckTutorialLevel reads saved progress from GameProgress and sets m_tutShown. For levels -1
 * and 0 it picks the fullscreen image and the world-space captions; for a few later levels it
 * spawns a tutorial prefab. Above level 0 it then schedules ActivateTutGO to play the prefab's
 * "show" trigger and disables the battery colliders. DestroyTutorial later wobbles the prefab's OK
 * sprite, re-enables the colliders, plays "hide" and destroys the prefab, while ManageRegions
 * steps level 0's two region diagrams through tap counts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// Seconds used both as the wait before the fullscreen tutorial starts hiding and as the full
    /// length of each wobble, which spends half growing and half shrinking; with 0.25 each half is
    /// 0.125 s.
    /// </summary>
    public float INVOKE_BUTTON_DELAY = 0.25f;
    public Game m_gameScript;
    /// <summary>
    /// Tutorial prefab instance for the current level, assigned by the later-level cases; the
    /// startup block, ActivateTutGO and WobbleOKSprite all read it, so it must be set before they
    /// run.
    /// </summary>
    public GameObject m_tut_GO;
    /// <summary>
    /// True while a tutorial element is on screen; DestroyTutorial does nothing while it is false.
    /// </summary>
    public bool m_tutShown;

    public Button m_chargerBtn;

    #region local
    Animator m_anim;
    #endregion

    #region fullscreen
    public GameObject m_tutFullscreen_GO;
    public Animator m_animTutFullscreen;
    public Image m_tutFullscreenImage;
    public GameObject m_btnPlay_GO;
    #endregion

    #region suspended
    public GameObject m_canvasWorldTut1_GO;
    public GameObject m_canvasWorldTut2_GO;

    /// <summary>
    /// Created only in the level 0 case together with their Animators, so ManageRegions and the
    /// hide coroutines rely on level 0 having been set up.
    /// </summary>
    GameObject m_tut_region_hor_GO, m_tut_region_ver_GO;
    Animator m_animTutHor, m_animTutVer;
    #endregion

    #region string
    public Text m_txtTut1;
    public Text m_txtTut2;
    public Text m_txtTutAttractTitle;
    public Text m_txtTutAttractDesc;
    public Text m_txtTutRepelTitle;
    public Text m_txtTutRepelDesc;
    public Text m_txtTutRegion;
    #endregion

    /// <summary>
    /// Check if a battery was charged once, enable charger button if true
    /// Destroy world tut if past level 0
    /// Show appropriate level tutorials
    /// </summary>
    public void CheckTutorialLevel () {
        // The charger button is turned on only when the stored flag equals 1 and the level is 17
        // or higher; otherwise its active state is left as it is.
        if (1 == PlayerPrefs.GetInt(GameProgress.KEY_BATTERY_CHARGED_ONCE) &&
            GameProgress.m_currentLevel >= 17) {
            m_chargerBtn.gameObject.SetActive(true);
        }

        //hide world tutorial if past c1
        if (GameProgress.m_currentLevel > 0) {
            // From level 1 on, both the fullscreen tutorial and the world-space captions are
            // removed; DestroyWorldCanvas checks for null because a level case may already have
            // destroyed one canvas.
            DestroyFullscreenTut();
            DestroyWorldCanvas();
        }

        //do the whole thing if still learning to click
        if (GameProgress.m_currentObjective <= 1) {
            // Runs only while the objective counter is 1 or less. Sprites always come from the
            // prequel folder, while prefabs come from the prequel folder at level 0 and below and
            // from the levels folder otherwise.
            string spriteDirectory = "Tutorial/Prequel/";
            string prefabDirectory = GameProgress.m_currentLevel <= 0
                ? "Prefabs/Tutorial/Prequel/" : "Prefabs/Tutorial/Levels/";

            // Levels without a case here leave m_tutShown unchanged, so the startup block below
            // runs for them only if it was already true.
            switch (GameProgress.m_currentLevel) {
                // Level -1 keeps the first canvas and the attract and repel captions, and removes
                // the second canvas and the region caption that level 0 uses instead.
                case -1: //attraction
                    Destroy(m_canvasWorldTut2_GO);
                    m_tutFullscreenImage.sprite = Resources.Load<Sprite>(spriteDirectory + "tut_attraction");
                    m_tutFullscreen_GO.SetActive(true);

                    m_tutShown = true;
                    m_txtTut1.text = LocalisationManager.Instance.m_strTut1TapBattery;
                    m_txtTutAttractTitle.text = LocalisationManager.Instance.m_strTutAttractTitle;
                    m_txtTutAttractDesc.text = LocalisationManager.Instance.m_strTutAttractDesc;
                    m_txtTutRepelTitle.text = LocalisationManager.Instance.m_strTutRepelTitle;
                    m_txtTutRepelDesc.text = LocalisationManager.Instance.m_strTutRepelDesc;
                    Destroy(m_txtTutRegion.gameObject);
                    break;
                case 0: //region
                    Destroy(m_canvasWorldTut1_GO);
                    m_tutFullscreenImage.sprite = Resources.Load<Sprite>(spriteDirectory + "tut_region");
                    m_tutFullscreen_GO.SetActive(true);
                    // Both diagrams are instantiated here for ManageRegions to activate and move
                    // later; their Animators are cached for the hide coroutines.
                    m_tut_region_ver_GO = (GameObject)
                        Instantiate(Resources.Load(prefabDirectory + "tut_region_box_ver"));
                    m_tut_region_hor_GO = (GameObject)
                        Instantiate(Resources.Load(prefabDirectory + "tut_region_box_hor"));
                    m_animTutHor = m_tut_region_hor_GO.GetComponent<Animator>();
                    m_animTutVer = m_tut_region_ver_GO.GetComponent<Animator>();
                    
                    m_tutShown = true;
                    m_txtTut2.text = LocalisationManager.Instance.m_strTut2TapBattery;
                    m_txtTutRegion.text = LocalisationManager.Instance.m_strTutRegion;
                    Destroy(m_txtTutAttractTitle.gameObject);
                    Destroy(m_txtTutAttractDesc.gameObject);
                    Destroy(m_txtTutRepelTitle.gameObject);
                    Destroy(m_txtTutRepelDesc.gameObject);
                    break;
                case 6: //insulator
                    // Each later-level prefab must have a Text at Canvas/txtTitle for its
                    // localized title, plus an Animator and a tut_btn_ok child for the startup and
                    // dismissal code.
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_insulator"));
                    m_tutShown = true;

                    Text txt_tut6 = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut6.text = LocalisationManager.Instance.m_strTutInsulator;
                    break;
                case 17: //charger and volts
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_battery_volts"));
                    m_tutShown = true;

                    Text txt_tut17 = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut17.text = LocalisationManager.Instance.m_strTutBattery;
                    break;
                case 23: //c conductor
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_conductor_single"));
                    m_tutShown = true;

                    Text txt_tut23 = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut23.text = LocalisationManager.Instance.m_strTutConductor;
                    break;
                case 39: //semiconductor
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_semiconductor"));
                    m_tutShown = true;

                    Text txt_tut39 = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut39.text = LocalisationManager.Instance.m_strTutSemiconductor;
                    break;
                case 46: //lonecharges
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_lone_charge"));
                    m_tutShown = true;

                    Text txt_tut46 = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut46.text = LocalisationManager.Instance.m_strTutLonecharges;
                    break;
                case 54: //faraday cage
                    m_tut_GO = (GameObject)Instantiate(Resources.Load(prefabDirectory + "tut_cage"));
                    m_tutShown = true;

                    Text txt_tut = m_tut_GO.transform.FindChild("Canvas/txtTitle").gameObject.GetComponent<Text>();
                    txt_tut.text = LocalisationManager.Instance.m_strTutCage;
                    break;
            }
            //startup
            if (m_tutShown && GameProgress.m_currentLevel > 0) {
                // The show trigger fires after 2 seconds, and the battery colliders stay disabled
                // until WobbleOKSprite re-enables them. m_anim is cached here for ActivateTutGO
                // and WobbleOKSprite.
                Invoke("ActivateTutGO", 2);

                m_anim = m_tut_GO.GetComponent<Animator>();
                ToggleBatteryColliders(false);
            }
        }
    }

    /// <summary>
    /// TapCount = index for which animation you wanna play
    /// If same thing happens play diff animation based from index
    /// </summary>
    /// <param name="tapCount"></param>
    public void ManageRegions(int tapCount)
    {
        // Odd counts show a diagram 3 units from the origin (right, left, top, bottom, then right
        // again), and even counts start the matching hide coroutine; counts outside 1 to 10 do
        // nothing.
        if (tapCount == 1)
        {
            // Diagram on the right
            m_tut_region_ver_GO.SetActive(true);
            m_tut_region_ver_GO.transform.position = new Vector3(3.0f, 0.0f, 0.0f);
            SpriteRenderer sr_vertical = m_tut_region_ver_GO.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
            // The caption sprite is loaded from a folder named by the current language string;
            // only counts 1 and 5 set it, and the later show steps reuse it.
            sr_vertical.sprite = Resources.Load<Sprite>(LocalisationManager.Instance.GetLanguageString() + "/Game/tutorial2Text");
        }
        else if (tapCount == 2)
        {
            StartCoroutine("HideTutRegionVer");
        }
        else if (tapCount == 3)
        {
            // Diagram on the left
            StopCoroutine("HideTutRegionVer");
            m_tut_region_ver_GO.SetActive(true);
            m_tut_region_ver_GO.transform.position = new Vector3(-3.0f, 0.0f, 0.0f);
        }
        else if (tapCount == 4)
        {
            StartCoroutine("HideTutRegionVer");
        }
        else if (tapCount == 5)
        {
            // Diagram on the top
            m_tut_region_hor_GO.SetActive(true);
            m_tut_region_hor_GO.transform.position = new Vector3(0.0f, 3.0f, 0.0f);
            SpriteRenderer sr_horizontal = m_tut_region_hor_GO.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
            sr_horizontal.sprite = Resources.Load<Sprite>(LocalisationManager.Instance.GetLanguageString() + "/Game/tutorial2Text");
        }
        else if (tapCount == 6)
        {
            StartCoroutine("HideTutRegionHor");
        }
        else if (tapCount == 7)
        {
            // Diagram on the bottom
            StopCoroutine("HideTutRegionHor");
            m_tut_region_hor_GO.SetActive(true);
            m_tut_region_hor_GO.transform.position = new Vector3(0.0f, -3.0f, 0.0f);
        }
        else if (tapCount == 8)
        {
            StartCoroutine("HideTutRegionHor");
        }
        else if (tapCount == 9)
        {
            // Diagram on the right again
            StopCoroutine("HideTutRegionVer");
            m_tut_region_ver_GO.SetActive(true);
            m_tut_region_ver_GO.transform.position = new Vector3(3.0f, 0.0f, 0.0f);
        }
        else if (tapCount == 10)
        {
            StartCoroutine("HideTutRegionVer");
        }
    }

    /// <summary>
    /// Just hide the objects
    /// </summary>
    /// <returns></returns>
    IEnumerator HideTutRegionHor()
    {
        // The diagram is deactivated one second after the out trigger unless a later show step
        // stops this coroutine in that second.
        m_animTutHor.SetTrigger("out");
        yield return new WaitForSeconds(1.0f);
        m_tut_region_hor_GO.SetActive(false);
    }

    IEnumerator HideTutRegionVer()
    {
        m_animTutVer.SetTrigger("out");
        yield return new WaitForSeconds(1.0f);
        m_tut_region_ver_GO.SetActive(false);
    }

    /// <summary>
    /// Removes whichever world caption canvases still exist.
    /// </summary>
    public void DestroyWorldCanvas ()
	{
        //don't need it after c0
		if (null != m_canvasWorldTut1_GO)	
			Destroy (m_canvasWorldTut1_GO);
		if (null != m_canvasWorldTut2_GO)	
			Destroy (m_canvasWorldTut2_GO);
	}

    /// <summary>
    /// Destroy fullscreen at the start
    /// </summary>
    public void OnClickTutFullscreenPlay()
    {
        // The click sound and the wobble start at once, and the hide waits INVOKE_BUTTON_DELAY,
        // which is exactly the wobble's length, so the wobble can finish first.
        AudioManagerIngame.Instance.PlayBtnClick();
        StartCoroutine(WobbleButton(m_btnPlay_GO));
        Invoke("InvokeHideFullscreenTut", INVOKE_BUTTON_DELAY);
    }

    void InvokeHideFullscreenTut()
    {
        // The fullscreen object is destroyed 1.5 seconds after the out trigger, which leaves time
        // for the animation to run.
        m_tutShown = false;
        m_animTutFullscreen.SetTrigger("out");
        Invoke("DestroyFullscreenTut", 1.5f);
    }

    void DestroyFullscreenTut ()
	{
        Destroy (m_tutFullscreen_GO);
    }

	void ActivateTutGO()
	{
		// Does nothing unless the startup block found an Animator on the tutorial prefab.
		if (null != m_anim) {
			m_anim.SetTrigger ("show");
            AudioManagerIngame.Instance.PlayCurtainSlide();
        }
	}

    /// <summary>
	/// Just in case destroy from game script
	/// </summary>
	public void DestroyTutorial()
	{
        // Returns when no tutorial is showing, so repeated calls start the dismissal only once.
        if (false == m_tutShown)
            return;
        
        m_tutShown = false;
        StartCoroutine(WobbleOKSprite());
	}

    /// <summary>
    /// Moves a hand pointer towards the battery until a battery has been charged once
    /// </summary>
    /// <param name="battery_GO"></param>
    /// <returns></returns>
	public IEnumerator AnimateHandToCharger(GameObject battery_GO)
    {
        m_tutShown = true;
        m_chargerBtn.gameObject.SetActive(true);
        
        // The hand starts at the world point under screen pixel (20, 20), near the bottom-left
        // corner.
        Vector3 buttonPos = Camera.main.ScreenToWorldPoint(new Vector2(20, 20));
        GameObject hand_GO = (GameObject)Instantiate(
            Resources.Load("Prefabs/Tutorial/Prequel/tut_hand_pointer"), buttonPos, Quaternion.identity);

        yield return new WaitForSeconds(0.5f);

        float lerp = 0;
        float elapsedTime = 0;
        float totalTime = 1;
        // Start and target are read once, so the hand keeps travelling between the same two points
        // even if the battery moves later.
        Vector3 startPos = hand_GO.transform.position, targetPos = battery_GO.transform.position;

        //pointing to charge button
        while (0 == PlayerPrefs.GetInt(GameProgress.KEY_BATTERY_CHARGED_ONCE))
        {
            // The outer loop repeats until the stored charged-once flag is nonzero. The flag is
            // checked only after a full move and a one-second pause, and each move restarts from
            // the start position.
            elapsedTime = 0;
            while (elapsedTime < totalTime)
            {
                elapsedTime += Time.deltaTime;
                if (elapsedTime > totalTime)
                    elapsedTime = totalTime;

                // The linear fraction is reshaped below by the smoothstep curve 3t² − 2t³, which
                // is slow at both ends; t = 0.25 becomes 0.15625 and t = 0.5 stays 0.5. The clamp
                // above makes the last frame land exactly on the target.
                lerp = elapsedTime / totalTime;

                //ease out
                lerp = lerp * lerp * (3f - 2f * lerp);

                hand_GO.transform.position = Vector3.Lerp(startPos, targetPos, lerp);
                yield return null;
            }
            yield return new WaitForSeconds(1);
        }
        
        // Runs once the flag is set: clears m_tutShown and removes the pointer.
        m_tutShown = false;
        Destroy(hand_GO);
    }

    /// <summary>
	/// continue button
	/// </summary>
	/// <returns></returns>
	IEnumerator WobbleButton(GameObject btn)
    {
        RectTransform rect = btn.GetComponent<RectTransform>();

        // Scale widens by 0.13 in x and narrows by 0.13 in y, so from (1, 1, 1) the peak is (1.13,
        // 0.87, 1).
        Vector3 startScale = rect.localScale, endScale = startScale + new Vector3(0.13f, -0.13f, 0);

        float elapsedTime = 0;
        float halfTime = INVOKE_BUTTON_DELAY * 0.5f;
        float lerp;
        // This loop exits only on exact equality, which the clamp to halfTime guarantees on the
        // frame where the elapsed time reaches it.
        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;

            lerp = elapsedTime / halfTime;
            rect.localScale = Vector3.Lerp(startScale, endScale, lerp);
            yield return null;
        }

        elapsedTime = 0;
        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;

            lerp = elapsedTime / halfTime;
            rect.localScale = Vector3.Lerp(endScale, startScale, lerp);
            yield return null;
        }

        // Restores the exact starting scale after the return half.
        rect.localScale = startScale;
    }

    /// <summary>
    /// Tut local ok button
    /// </summary>
    /// <returns></returns>
    IEnumerator WobbleOKSprite()
    {
        // Same two-half squash as WobbleButton, applied to the direct child tut_btn_ok of the
        // tutorial prefab, followed by the dismissal steps.
        GameObject btn_GO = m_tut_GO.transform.Find("tut_btn_ok").gameObject;

        Vector3 startScale = btn_GO.transform.localScale, endScale = startScale + new Vector3(0.13f, -0.13f, 0);

        float elapsedTime = 0;
        float halfTime = INVOKE_BUTTON_DELAY * 0.5f;
        float lerp;
        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;

            lerp = elapsedTime / halfTime;
            btn_GO.transform.localScale = Vector3.Lerp(startScale, endScale, lerp);
            yield return null;
        }

        elapsedTime = 0;
        while (elapsedTime != halfTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= halfTime)
                elapsedTime = halfTime;

            lerp = elapsedTime / halfTime;
            btn_GO.transform.localScale = Vector3.Lerp(endScale, startScale, lerp);
            yield return null;
        }

        btn_GO.transform.localScale = startScale;
        AudioManagerIngame.Instance.PlayCurtainSlide();
        
        //hide tut sprite
        ToggleBatteryColliders(true);
        // After the wobble the batteries become tappable again, and the prefab is destroyed one
        // second later so its hide animation has time to play.
        if (null != m_anim)
        {
            m_anim.SetTrigger("hide");
        }
        Destroy(m_tut_GO, 1.0f);
    }

    void ToggleBatteryColliders(bool toggle)
    {
        // Every battery in the game script's list must have a BoxCollider2D.
        foreach (GameObject battery_GO in m_gameScript.m_listBattery)
        {
            battery_GO.GetComponent<BoxCollider2D>().enabled = toggle;
        }
    }
}
