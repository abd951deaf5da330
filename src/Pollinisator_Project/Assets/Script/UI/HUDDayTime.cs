/*
 * Shows the name of the current DayTime value, starting from dayTimeDefault and replaced on each
 * DAY_NEXT_TIME event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDDayTime : MonoBehaviour {
    public Text textDayTime;
    public DayTime dayTimeDefault;

    private void Awake()
    {
        textDayTime.text = dayTimeDefault.ToString();
        MyAction actionChangeDayTime = new MyAction(EnumEvent.DAY_NEXT_TIME, OrderAction.EXECUTE, string.Empty, OnChangeDayTime);
        MyEvent.AddAction(actionChangeDayTime);
    }

    public void OnChangeDayTime(MyAction ma, object o, Dictionary<string, object> d)
    {
        // The event must put a DayTime under "DayTime"; a missing key throws.
        DayTime dt = (DayTime)d["DayTime"];
        textDayTime.text = dt.ToString();
    }
}
