using System.Collections.Generic;

public class MyEvent
{

    /// <summary>
    /// Each event has one list per phase. All five phases are created together on the first
    /// AddAction for that event.
    /// </summary>
    private static Dictionary<EnumEvent, Dictionary<OrderAction, List<MyAction>>> dictAction;

    static MyEvent()
    {
        dictAction = new Dictionary<EnumEvent, Dictionary<OrderAction, List<MyAction>>>();
    }

    /// <summary>
    /// Permet d'ajouter une action du moment où l'event est rempli
    /// </summary>
    /// <param name="action"> l'action a joué lors de l'event</param>
    public static void AddAction(MyAction action)
    {
        EnumEvent nameEvent = action.GetNameEvent();
        if (!dictAction.ContainsKey(nameEvent))
        {
            dictAction.Add(nameEvent, new Dictionary<OrderAction, List<MyAction>>());
            dictAction[nameEvent].Add(OrderAction.AWAKE, new List<MyAction>());
            dictAction[nameEvent].Add(OrderAction.START, new List<MyAction>());
            dictAction[nameEvent].Add(OrderAction.EXECUTE, new List<MyAction>());
            dictAction[nameEvent].Add(OrderAction.AFTER_EXECUTE, new List<MyAction>());
            dictAction[nameEvent].Add(OrderAction.END, new List<MyAction>());
        }
        // There is no duplicate check, so adding the same action twice runs it twice.
        dictAction[nameEvent][action.GetOrderAction()].Add(action);
    }

    /// <summary>
    /// Permet de lancer l'event donné, exécutant toutes les méthodes associé
    /// Dans l'ordre d'action
    /// </summary>
    /// <param name="nameEvent">nom de l'event</param>
    /// <param name="obj">l'objet ayant lancé l'event</param>
    /// <param name="param">les paramètres de l'event</param>
    public static void LaunchEvent(EnumEvent nameEvent, object obj, Dictionary<string, object> param)
    {
        // Launching an event with no subscribers does nothing.
        if (!dictAction.ContainsKey(nameEvent))
        {
            return;
        }

        // Phases always run in this order. Within a phase, actions run in registration order.
        LaunchOrderAction(nameEvent, OrderAction.AWAKE, obj, param);
        LaunchOrderAction(nameEvent, OrderAction.START, obj, param);
        LaunchOrderAction(nameEvent, OrderAction.EXECUTE, obj, param);
        LaunchOrderAction(nameEvent, OrderAction.AFTER_EXECUTE, obj, param);
        LaunchOrderAction(nameEvent, OrderAction.END, obj, param);

    }

    /// <summary>
    /// Permet de lancer les méthodes pour un evenement suivant l'action demandée
    /// </summary>
    /// <param name="orderAction">action à executer lors de cet appel</param>
    /// <param name="obj">l'objet à envoyer aux actions</param>
    /// <param name="param">les paramètres à envoyer aux actions</param>
    private static void LaunchOrderAction(EnumEvent nameEvent, OrderAction orderAction, object obj, Dictionary<string, object> param)
    {
        // Actions on destroyed objects are pruned lazily, only when their phase runs. Adding to
        // the same list from inside a callback breaks the foreach.
        dictAction[nameEvent][orderAction].RemoveAll(action => action.IsDestroyed());
        foreach (MyAction action in dictAction[nameEvent][orderAction])
            action.Action(obj, param);
    }
}
