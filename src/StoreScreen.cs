/*
 * Shows the red and blue charge figures with their chosen hair, specs and neck sprites, loaded
 * from Resources by index. It saves selections for both figures at once through GameProgress and
 * PlayerPrefs. Each selection is gated by the number of unlocked levels, using per-slot threshold
 * arrays. The customisation panel slides between three fixed positions with an eased coroutine,
 * and a flag blocks overlapping slides. The monetisation section swaps between hints, charge and
 * no-ads pages and fills their localised text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StoreScreen : MonoBehaviour {

    //Number of rewards
    private const int MAX_HAIR = 7;
    private const int MAX_EYE = 6;
    private const int MAX_NECK = 6;
    private GameProgress m_gameProgressScript;

    //Bottom-Heirarchy
    public Image m_redHair;
    public Image m_blueHair;
    public Image m_redSpecs;
    public Image m_blueSpecs;
    public Image m_redNeck;
    public Image m_blueNeck;
    public Text m_txtTitle;

    public GameObject m_redCharge_GO;
    public GameObject m_blueCharge_GO;

    public ChargeMenu m_redChargeScript;
    public ChargeMenu m_blueChargeScript;

    public RectTransform m_rectCustom;

    private bool m_customSliding;

    private string m_strTitleCustom = "Customisation";

    public Menu m_menuScript;

    //Monetisation
    public GameObject m_monetHints_GO;
    public GameObject m_monetCharge_GO;
    public GameObject m_monetNoAds_GO;
    public Text m_txtMonetTitle;
    public Text m_txtNoAds;
    public Text m_txtBestValueHints;
    public Text m_txtBestValueCharge;
    public Text m_txtRemoveAds;
    public Text m_txtGetSpins;
    public Text m_txtBuy;
    public Text m_txtAlreadyBoughtNoAds;
    public GameObject m_btnBuy_GO;
    public Text m_txtPlus;
    public GameObject m_priceNoAds_GO;

    //number of levels needed
    public int[] m_hairLevelNeeded = {0, 4, 12, 20, 30, 42, 52, 400};
    public int[] m_eyeLevelNeeded = {0, 6, 15, 24, 34, 45, 54};
    public int[] m_neckLevelNeeded = { 0, 10, 18, 28, 38, 48, 56};

    void Awake()
    {
        // The GameProgress object is found by name in Awake, so it must exist in the scene before
        // this component wakes.
        m_gameProgressScript = GameObject.Find("GameProgress").GetComponent<GameProgress>();
    }

    void Start()
    {
        SetChargeImages();
    }

    public void SetChargeImages()
    {
        SetFemaleImages();
        SetMaleImages();
    }

    /// <summary>
    /// Hair always loads a sprite, including index 0. An eye or neck value of 0 hides that image
    /// instead of loading a sprite.
    /// </summary>
    private void SetFemaleImages()
    {
        int hair = m_gameProgressScript.GetFemaleHair();
        string hairPath = "Charges/Red/Hair/" + hair.ToString();
        m_redHair.sprite = Resources.Load<Sprite>(hairPath);

        int eye = m_gameProgressScript.GetFemaleEye();
        if (eye != 0)
        {
            string eyePath = "Charges/Red/Specs/" + eye.ToString();
            m_redSpecs.sprite = Resources.Load<Sprite>(eyePath);
            m_redSpecs.gameObject.SetActive(true);
        }
        else
        {
            m_redSpecs.gameObject.SetActive(false);
        }

        int neck = m_gameProgressScript.GetFemaleNeck();
        if (neck != 0)
        {
            string neckPath = "Charges/Red/Neck/" + neck.ToString();
            m_redNeck.sprite = Resources.Load<Sprite>(neckPath);
            m_redNeck.gameObject.SetActive(true);
        }
        else
        {
            m_redNeck.gameObject.SetActive(false);
        }
    }

    private void SetMaleImages()
    {
        int hair = m_gameProgressScript.GetMaleHair();
        string hairPath = "Charges/Blue/Hair/" + hair.ToString();
        m_blueHair.sprite = Resources.Load<Sprite>(hairPath);

        int eye = m_gameProgressScript.GetMaleEye();
        if (eye != 0)
        {
            string eyePath = "Charges/Blue/Specs/" + eye.ToString();
            m_blueSpecs.sprite = Resources.Load<Sprite>(eyePath);
            m_blueSpecs.gameObject.SetActive(true);
        }
        else
        {
            m_blueSpecs.gameObject.SetActive(false);
        }

        int neck = m_gameProgressScript.GetMaleNeck();
        if (neck != 0)
        {
            string neckPath = "Charges/Blue/Neck/" + neck.ToString();
            m_blueNeck.sprite = Resources.Load<Sprite>(neckPath);
            m_blueNeck.gameObject.SetActive(true);
        }
        else
        {
            m_blueNeck.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Setting every slot to 0 leaves hair sprite 0 on both figures and hides both specs and neck
    /// images.
    /// </summary>
    public void OnClickCustomRestore()
    {
        AudioManagerMenu.Instance.PlayBtnClick();
        //set customs to zero
        m_gameProgressScript.SetFemaleHair(0);
        m_gameProgressScript.SetMaleHair(0);
        m_gameProgressScript.SetFemaleEye(0);
        m_gameProgressScript.SetMaleEye(0);
        m_gameProgressScript.SetFemaleNeck(0);
        m_gameProgressScript.SetMaleNeck(0);
        PlayerPrefs.Save();

        //Update UI images
        SetChargeImages();
    }

    //on click in menuscreen will activate too
    public void OnClickHairPack(int hairNum)
    {
        AudioManagerMenu.Instance.PlayBtnClick();

        // Indices 7 and 10 skip the level check. Because || short-circuits, they never index the
        // threshold array.
        if (hairNum == 7 || hairNum == 10 || (m_gameProgressScript.GetLevelsUnlocked() >= m_hairLevelNeeded[hairNum]))
        {
            SetHairPack(hairNum);
        }
        else
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(4));
        }
    }

    private void SetHairPack(int hairNum)
    {
        m_gameProgressScript.SetFemaleHair(hairNum);
        m_gameProgressScript.SetMaleHair(hairNum);
        PlayerPrefs.Save();

        //Update UI images
        SetChargeImages();
    }
    
    //on click in menuscreen will activate too
    public void OnClickEyePack(int eyeNum)
    {
        AudioManagerMenu.Instance.PlayBtnClick();

        // The eye and neck arrays have seven entries (indices 0–6), so the index 7 bypass is what
        // keeps pack 7 from reading past their end.
        if (eyeNum == 7 || eyeNum == 10 || (m_gameProgressScript.GetLevelsUnlocked() >= m_eyeLevelNeeded[eyeNum]))
        {
            SetEyePack(eyeNum);
        }
        else
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(4));
        }
    }

    private void SetEyePack(int eyeNum)
    {
        m_gameProgressScript.SetFemaleEye(eyeNum);
        m_gameProgressScript.SetMaleEye(eyeNum);
        PlayerPrefs.Save();

        //Update UI images
        SetChargeImages();
    }

    public void OnClickNeckPack(int neckNum)
    {
        AudioManagerMenu.Instance.PlayBtnClick();

        if (neckNum == 7 || neckNum == 10 || (m_gameProgressScript.GetLevelsUnlocked() >= m_neckLevelNeeded[neckNum]))
        {
            SetNeckPack(neckNum);
        }
        else
        {
            StartCoroutine(PopupWindow.Instance.ShowPopup(4));
        }
    }

    private void SetNeckPack(int neckNum)
    {
        m_gameProgressScript.SetFemaleNeck(neckNum);
        m_gameProgressScript.SetMaleNeck(neckNum);
        PlayerPrefs.Save();

        //Update UI images
        SetChargeImages();
    }

    public void SelectStartPage()
    {
    }

    public void HideCharges()
    {
        m_redCharge_GO.SetActive(false);
        m_blueCharge_GO.SetActive(false);
    }

    public void OnClickBtnEye()
    {
        // Ignored while a slide is running, so two coroutines never write the panel position at
        // once.
        if (m_customSliding) { return; }

        AudioManagerMenu.Instance.PlaySpinBtnClick();
        // Each tab moves the panel to a fixed anchored y position: -1382 for eye, -4549 for hair
        // and 1828 for dress.
        StartCoroutine(SlideCustomToPos(new Vector2(0f, -1382f)));
    }

    public void OnClickBtnHair()
    {
        if (m_customSliding) { return; }

        AudioManagerMenu.Instance.PlaySpinBtnClick();
        StartCoroutine(SlideCustomToPos(new Vector2(0f, -4549f)));
    }

    public void OnClickBtnDress()
    {
        if (m_customSliding) { return; }

        AudioManagerMenu.Instance.PlaySpinBtnClick();
        StartCoroutine(SlideCustomToPos(new Vector2(0f, 1828f)));
    }

    /// <summary>
    /// Moves the panel over 0.5 seconds from its current position. elapsedTime is clamped so the
    /// last frame lands exactly on the target. The smoothstep curve maps a progress of 0.25 to
    /// 0.156 and 0.5 to 0.5, so motion eases in and out.
    /// </summary>
    IEnumerator SlideCustomToPos(Vector2 targetPos)
    {
        m_customSliding = true;

        Vector2 startPos = m_rectCustom.anchoredPosition;

        float elapsedTime = 0f;
        float totalTime = 0.5f;
        float lerpValue = 0f;

        while (elapsedTime < totalTime)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > totalTime)
            {
                elapsedTime = totalTime;
            }
            lerpValue = elapsedTime / totalTime;
            //ease-in-out equation
            lerpValue = lerpValue * lerpValue * (3f - 2f * lerpValue);

            m_rectCustom.anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);

            yield return null;
        }

        m_customSliding = false;
    }

    //Monetization
    public void SelectStartMonetPage()
    {
        HideAllPages();
        m_monetHints_GO.SetActive(true);
        m_txtMonetTitle.text = LocalisationManager.Instance.m_strHints;
        m_txtNoAds.text = LocalisationManager.Instance.m_strNoAds;
        m_txtBestValueHints.text = LocalisationManager.Instance.m_strBestValue;
    }

    public void HideAllPages()
    {
        m_monetHints_GO.SetActive(false);
        m_monetCharge_GO.SetActive(false);
        m_monetNoAds_GO.SetActive(false);
    }

    public void OnClickMonetHints()
    {
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        HideAllPages();
        m_monetHints_GO.SetActive(true);
        m_txtMonetTitle.text = LocalisationManager.Instance.m_strHints;
        m_txtBestValueHints.text = LocalisationManager.Instance.m_strBestValue;
    }

    public void OnClickMonetCharge()
    {
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        HideAllPages();
        m_monetCharge_GO.SetActive(true);
        m_txtMonetTitle.text = LocalisationManager.Instance.m_strCharge;
        m_txtBestValueCharge.text = LocalisationManager.Instance.m_strBestValue;
    }

    public void OnClickMonetNoAds()
    {
        AudioManagerMenu.Instance.PlaySpinBtnClick();
        HideAllPages();
        m_monetNoAds_GO.SetActive(true);
        m_txtMonetTitle.text = LocalisationManager.Instance.m_strNoAds;
        // A stored value of 1 means no-ads is already owned. In that case the buy controls are
        // hidden and only the already-bought message is shown.
        if (m_gameProgressScript.GetIAPNoAds() == 1)
        {
            m_txtRemoveAds.gameObject.SetActive(false);
            m_txtPlus.gameObject.SetActive(false);
            m_txtGetSpins.gameObject.SetActive(false);
            m_btnBuy_GO.SetActive(false);
            m_priceNoAds_GO.SetActive(false);
            m_txtAlreadyBoughtNoAds.gameObject.SetActive(true);
            m_txtAlreadyBoughtNoAds.text = LocalisationManager.Instance.m_strAlreadyBoughtNoAds;
        }
        else
        {
            m_txtAlreadyBoughtNoAds.gameObject.SetActive(false);
            m_txtRemoveAds.gameObject.SetActive(true);
            m_txtPlus.gameObject.SetActive(true);
            m_txtGetSpins.gameObject.SetActive(true);
            m_btnBuy_GO.SetActive(true);
            m_priceNoAds_GO.SetActive(true);
            m_txtRemoveAds.text = LocalisationManager.Instance.m_strRemoveAds;
            m_txtGetSpins.text = LocalisationManager.Instance.m_strGetSpins;
            m_txtBuy.text = LocalisationManager.Instance.m_strBuy;
        }
    }
}
