/*
 * Switches screens when TriggerContents runs, according to the shared static m_screenType. Type 1
 * hides both charges and shows the spins screen, type 2 restores the charges and hides it, types 3
 * and 4 show and hide the memento screen, and any other value does nothing.
 */
using UnityEngine;

public class Whitescreen : MonoBehaviour {
    public SpinsManager m_spinsManager;
    public MementoManager m_mementoManager;
    public GameObject m_whitescreen_GO;
    public GameObject m_chargeRed_GO, m_chargeBlue_GO;

    /// <summary>
    /// Static, so other code can set it before TriggerContents runs; its starting value of 0
    /// matches no case.
    /// </summary>
    public static int m_screenType = 0;
    public void TriggerContents () {
        if (1 == m_screenType) {
            m_chargeRed_GO.SetActive(false);
            m_chargeBlue_GO.SetActive(false);
            m_spinsManager.ShowSpinscreen();
        } else if (2 == m_screenType) {
            m_chargeRed_GO.SetActive(true);
            m_chargeBlue_GO.SetActive(true);
            m_spinsManager.HideSpinscreen();
        } else if (3 == m_screenType) {
            m_mementoManager.ShowMementoScreen();
        } else if (4 == m_screenType) {
            m_mementoManager.HideMementoScreen();
        }
    }

    public void HideWhitescreen () {
        m_whitescreen_GO.SetActive(false);
    }
}
