/*
 * Counts Pollen objects entering its trigger until numberPollenToGrowUp is reached, then flags
 * itself pollinated and stops counting. Each counted pollen updates the world-space label and
 * raises a POLLINATION event carrying the Pollen and its position.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class AreaPollination : AbstractElementHUD
{
    private int stockPollen = 0;

    private bool isPollination = false;

    public int numberPollenToGrowUp = 5;

    protected override void Awake()
    {
        base.Awake();
        SetActiveHUD(true);
        DisplayInformation();
    }

    void DisplayInformation()
    {
        if (stockPollen < numberPollenToGrowUp)
        {
            SetText(stockPollen + " / " + numberPollenToGrowUp);
        }
        else if(stockPollen >= numberPollenToGrowUp)
        {
            SetText("Wait one Day");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(stockPollen >= numberPollenToGrowUp)
        {
            return;
        }
        // GetComponentInParent lets a collider on a child of the Pollen object count.
        Pollen pollen = other.GetComponentInParent<Pollen>();
        if (pollen == null)
            return;

        // With the default 5, the fifth pollen sets isPollination and the label switches to "Wait
        // one Day".
        stockPollen++;
        if(stockPollen >= numberPollenToGrowUp)
        {
            isPollination = true;
        }
        DisplayInformation();

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("Pollen", pollen);
        dict.Add("Position", pollen.transform.position);

        MyEvent.LaunchEvent(EnumEvent.POLLINATION, this, dict);
    }

    public bool IsPollination()
    {
        return isPollination;
    }
}
