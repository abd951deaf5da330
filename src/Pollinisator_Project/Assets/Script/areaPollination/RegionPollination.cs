/*
 * On each NEW_CYCLE, once every area in listAreaPollination is pollinated, shows and hides its
 * configured objects and records itself in the static lastRegionPollination; after that it ignores
 * later cycles.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegionPollination : AbstractElementHUD
{
    /// <summary>
    /// Overwritten by whichever region completes last.
    /// </summary>
    public static RegionPollination lastRegionPollination = null;

    [Header("Pollination")]
    public AreaPollination[] listAreaPollination;

    [Header("Display/Hide")]
    public GameObject[] listObjectToDisplay;
    public GameObject[] listObjectToHide;

    [Header("Camera pour l'anim")]
    public Transform posiCamera;

    bool isPollination = false;

    private void Awake()
    {
        MyAction actionNewCycle = new MyAction(EnumEvent.NEW_CYCLE, OrderAction.EXECUTE, string.Empty, OnNewCycle);
        MyEvent.AddAction(actionNewCycle);
    }

    public void OnNewCycle(MyAction ma, object o, Dictionary<string, object> d)
    {
        if (isPollination)
            return;

        // Any area not yet pollinated ends the check for this cycle; an empty list passes at once.
        foreach (AreaPollination area in listAreaPollination)
            if (!area.IsPollination())
                return;

        foreach (GameObject go in listObjectToDisplay)
            go.SetActive(true);

        foreach (GameObject go in listObjectToHide)
            go.SetActive(false);

        isPollination = true;
        lastRegionPollination = this;
        return;
    }
}
