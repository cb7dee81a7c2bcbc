/*
 * Returns a localised tip string. When no tip is forced, it takes the stored tip number and
 * advances it, wrapping from 8 back to 1.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

    private const int MAX_TIPS = 8;

    public GameProgress m_gameProgressScript;

    public string GetTip(int forcedTipNum = 0)
    {
        int tipNum;

        if (forcedTipNum != 0)
        {
            tipNum = forcedTipNum;
        }
        else
        { 
            tipNum = m_gameProgressScript.GetTipNumber();
            int newTipNum = tipNum + 1;
            // Example: a stored 8 returns tip 8 and stores 1. A forced tip leaves the stored
            // rotation unchanged.
            if (newTipNum > MAX_TIPS) { newTipNum = 1; }
            m_gameProgressScript.SetTipNumber(newTipNum);
        }

        switch (tipNum)
        {
            case 1:
                return LocalisationManager.Instance.m_strTipUseSpinwheel;
            case 2:
                return LocalisationManager.Instance.m_strTipCustomUnlock;
            case 3:
                return LocalisationManager.Instance.m_strTipHintSolve;
            case 4:
                return LocalisationManager.Instance.m_strTipSpinToSpin;
            case 5:
                return LocalisationManager.Instance.m_strTipTrophy;
            case 6:
                return LocalisationManager.Instance.m_strTipHiddenPhoto;
            case 7:
                return LocalisationManager.Instance.m_strTipExtraCharge;
            case 8:
                return LocalisationManager.Instance.m_strTipSpinCharge;
        }

        // Numbers outside 1–8 return a single space.
        return " ";
    }
}
