/*
 * Holds a static per-level table of timer values, read directly by level number. Entry 0 is a
 * placeholder, so level 1 reads index 1. The 90 real entries rise from 30 to 150 over levels 1–60,
 * and levels 61–90 all use 60.
 */
using UnityEngine;

public class TimerValues : MonoBehaviour {

    public static int[] timerForLevel = {-1, //Useless
                                          30, 30, 30, 30, 30,
                                          30, 30, 45, 45, 45,
                                          45, 45, 45, 45, 45,
                                          60, 60, 60, 60, 60,
                                          60, 60, 75, 75, 75,
                                          75, 75, 75, 75, 75,
                                          90, 90, 90, 90, 90,
                                          90, 90, 90, 105, 105,
                                          105, 105, 105, 105, 105,
                                          120, 120, 120, 120, 120,
                                          120, 120, 120, 150, 150,
                                          150, 150, 150, 150, 150,
                                          60, 60, 60, 60, 60,
                                          60, 60, 60, 60, 60,
                                          60, 60, 60, 60, 60,
                                          60, 60, 60, 60, 60,
                                          60, 60, 60, 60, 60,
                                          60, 60, 60, 60, 60 };

    /// <summary>
    /// 90 matches the real entries in the table, which has 91 slots including the placeholder at
    /// index 0.
    /// </summary>
    private const int MAX_LEVELS = 90;
}
