/*
 * Updates the location and level selection menus from saved progress, read through the
 * GameProgress object found by name in Awake. Start runs CheckUnlockAll, which sets the lock icons
 * of locations 2 to 4 and then walks the level buttons in order. The walk enables the unlocked
 * buttons and whitens the thread leading into each one. ResetLevels walks the same buttons but
 * disables all of them and greys every thread. Both walks call a helper that shows either a trophy
 * or per-objective ticks on each button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockManager : MonoBehaviour {
    const int MAX_LOCATIONS = 6;
    /// <summary>
    /// Only this many locations are walked; with 15 levels each, the numbered buttons cover levels
    /// 1 to 60.
    /// </summary>
    const int MAX_LOCATIONS_RELEASED = 4;
    const int MAX_LEVELS_PER_LOCATION = 15;

    public GameObject m_locationSelection;
    public GameObject m_levelSelection;

    private GameProgress m_gameProgressScript;

    public Image m_threadImage_A1;

	// Use this for initialization
	void Awake () {
        // Done in Awake so the reference exists before Start calls CheckUnlockAll.
        m_gameProgressScript = GameObject.Find ("GameProgress").GetComponent<GameProgress> ();
	}

    void Start () {
        CheckUnlockAll ();
    }

    /// <summary>
    /// Check locations unlocked and levels unlocked
    /// </summary>
    public void CheckUnlockAll () {
        CheckUnlockLocations ();
        CheckUnlockLevels ();
    }

	/// <summary>
	/// Checks locations unlocked and shows lock sprite of unlocked locations
	/// </summary>
	public void CheckUnlockLocations () {
		int locationsUnlocked = m_gameProgressScript.GetLocationsUnlocked ();

		// A location unlocks when the unlocked count reaches its number; with a count of 3, the
		// locks of locations 2 and 3 are hidden and location 4's is shown.
		for (int i = 2; i <= MAX_LOCATIONS_RELEASED; i++) {
			GameObject lock_GO = m_locationSelection.transform.FindChild ("content/location_" + i.ToString () + "/lock").gameObject;
			if (locationsUnlocked >= i) {
				lock_GO.SetActive (false);
			} else {
				lock_GO.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Checks levels unlocked and shows the right stuff in each box
	/// </summary>
	public void CheckUnlockLevels () {
		int levelsUnlocked = m_gameProgressScript.GetLevelsUnlocked ();
        
        Image thread = m_threadImage_A1;
        GameObject content_GO = null;
        
        // First level always active and thread always white
        if (0 <= levelsUnlocked) {
            // b_1 is a separate button ahead of the numbered levels and is enabled whenever the
            // count is at least 0. The pending thread then moves to b_1's own thread so that the
            // next unlocked level whitens it.
            content_GO = m_levelSelection.transform.FindChild ("levels_location_1/content_location_1/b_1").gameObject;
            Button btn = content_GO.GetComponent<Button> ();
            btn.interactable = true;
            thread.color = Color.white;
            thread = content_GO.transform.FindChild("thread").gameObject.GetComponent<Image>();
        }
        
		// For each location
		for(int l = 1; l <= MAX_LOCATIONS_RELEASED; l++) {
			
            for (int i = 1; i <= MAX_LEVELS_PER_LOCATION; i++) {
                
                content_GO = m_levelSelection.transform.FindChild ("levels_location_" + l.ToString () + "/content_location_" + l.ToString () + "/" + i.ToString ()).gameObject;
                Button btn = content_GO.GetComponent<Button> ();
				// Converts location and slot into a global level number; location 2, slot 3 gives
				// 15 + 3 = 18.
				int realLevel = (l-1)*MAX_LEVELS_PER_LOCATION + i;
                SetLevelProgressObjectives(content_GO, realLevel);

                // An unlocked level whitens the pending thread leading into it, then holds its own
                // thread as pending unless it is the last of its location. Threads leading into a
                // locked level are left unchanged.
                if(levelsUnlocked >= realLevel) {
					btn.interactable = true;
					if (null != thread) {
						thread.color = Color.white;
					}

                    thread = null;
                    
					// Last level of the location should not have any thread
					if (i != MAX_LEVELS_PER_LOCATION) {
						thread = content_GO.transform.FindChild ("thread").gameObject.GetComponent<Image>();
					}
				}
				else {
					btn.interactable = false;
					// The walk stops at the first locked level, so later buttons and their
					// progress ticks keep whatever state they had before.
					return;
				}
			}
		}
	}

    /// <summary>
	/// Reset unlock all
	/// </summary>
	public void ResetLevels () {
		int levelsUnlocked = m_gameProgressScript.GetLevelsUnlocked ();
		
        Image thread = m_threadImage_A1;
        GameObject content_GO = null;

		// Disables b_1 and greys both the A1 thread and b_1's thread. The loop then disables every
		// numbered level and greys its thread, except at the last level of each location, which
		// has none.
		content_GO = m_levelSelection.transform.FindChild ("levels_location_1/content_location_1/b_1").gameObject;
		content_GO.GetComponent<Button> ().interactable = false;
		thread.color = Color.grey;
		thread = content_GO.transform.FindChild("thread").gameObject.GetComponent<Image>();
		thread.color = Color.grey;

		// For each location
		for (int l = 1; l <= MAX_LOCATIONS_RELEASED; l++) {

			for (int i = 1; i <= MAX_LEVELS_PER_LOCATION; i++) {
                
                content_GO = m_levelSelection.transform.FindChild("levels_location_" + l.ToString () + "/content_location_" + l.ToString () + "/" + i.ToString())
                    .gameObject;
                Button btn = content_GO.GetComponent<Button>();
				int realLevel = (l-1)*MAX_LEVELS_PER_LOCATION + i;
                SetLevelProgressObjectives(content_GO, realLevel);

                btn.interactable = false;

                // Last level of the location should not have any thread
                if (i != MAX_LEVELS_PER_LOCATION)
                {
                    thread = content_GO.transform.FindChild("thread").gameObject.GetComponent<Image>();
                    thread.color = Color.grey;
                }
			}
		}
	}
    #region helper
    void SetLevelProgressObjectives(GameObject levelGO, int level)
    {
        // An objective counts as complete only when its stored value equals 3. All three complete
        // shows the trophy instead of the progress group; otherwise the group shows one tick per
        // complete objective.
        int obj1 = m_gameProgressScript.GetLevelProgressObjective(level, 1);
        int obj2 = m_gameProgressScript.GetLevelProgressObjective(level, 2);
        int obj3 = m_gameProgressScript.GetLevelProgressObjective(level, 3);

        GameObject trophy_GO = levelGO.transform.FindChild("trophy").gameObject;
        GameObject progress_GO = levelGO.transform.FindChild("progress").gameObject;
        //100% done
        if (3 == obj1 && 3 == obj2 && 3 == obj3)
        {
            trophy_GO.SetActive(true);
            progress_GO.SetActive(false);
        }
        else
        {
            trophy_GO.SetActive(false);
            progress_GO.SetActive(true);
        }

        GameObject attraction_GO = levelGO.transform.FindChild("progress/progress_1_tick").gameObject;
        if (3 == obj1)
            attraction_GO.SetActive(true);
        else
            attraction_GO.SetActive(false);

        GameObject magnitude_GO = levelGO.transform.FindChild("progress/progress_2_tick").gameObject;
        if (3 == obj2)
            magnitude_GO.SetActive(true);
        else
            magnitude_GO.SetActive(false);

        GameObject repulsion_GO = levelGO.transform.FindChild("progress/progress_3_tick").gameObject;
        if (3 == obj3)
            repulsion_GO.SetActive(true);
        else
            repulsion_GO.SetActive(false);
    }
    #endregion
}
