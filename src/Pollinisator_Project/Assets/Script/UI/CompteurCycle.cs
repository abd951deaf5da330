/*
 * Keeps a "Cycle : n" label in step with NEW_CYCLE events, starting at 0 before any event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompteurCycle : MonoBehaviour
{
    public Text textCompteur;

    private void Awake()
    {
        textCompteur.text = "Cycle : 0";

        MyAction actionNextCycle = new MyAction(EnumEvent.NEW_CYCLE, OrderAction.EXECUTE, string.Empty, OnNewCycle);
        MyEvent.AddAction(actionNextCycle);
    }

    public void OnNewCycle(MyAction ma, object o, Dictionary<string, object> d)
    {
        // The event must carry a boxed int under this key, or the lookup or cast throws.
        int cycle = (int)d["NumberNewCycle"];
        textCompteur.text = "Cycle : " + cycle;
    }
}
