/*
 * Three phases a day cycle can be in: day, evening and night.
 */
using UnityEngine;


    public enum DayTime
    {
        Day,
        Evening,
        Night

    }
