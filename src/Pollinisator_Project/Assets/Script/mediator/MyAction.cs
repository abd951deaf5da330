/*
 * One subscription to a MyEvent event: the event it listens to, its order phase, an id, and the
 * delegate to call with the event's sender and parameter dictionary. MyEvent stores it by event
 * and phase, calls Action when the event fires, and uses IsDestroyed to drop it once its target is
 * gone.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Classe représantant un action qui peut arriver sur un event.
/// </summary>
public class MyAction
{
    /// <summary>
    /// Handlers receive the action itself, the launching object and the event parameters.
    /// </summary>
    public delegate void ExecuteAction(MyAction actionLaunch, object objectLaunchEvent, Dictionary<string, object> param);

    private EnumEvent nameEvent;
    private OrderAction orderAction;
    private string id;

    private ExecuteAction executeAction;

    private bool onOneFrame;

    private bool persistActionAfterScene;

    private bool executeInAllScene;

    private List<string> listSceneAllowExecute;

    #region Constructeur

    public MyAction(EnumEvent nameEvent, OrderAction order, string id, ExecuteAction methodToExecuteAction)
        : this(nameEvent, order, id, methodToExecuteAction, true, false, false, null) { }
    public MyAction(EnumEvent nameEvent, OrderAction order, string id, ExecuteAction methodToExecuteAction, bool onOneFrame)
        : this(nameEvent, order, id, methodToExecuteAction, onOneFrame, false, false, null) { }
    public MyAction(EnumEvent nameEvent, OrderAction order, string id, ExecuteAction methodToExecuteAction, bool onOneFrame, bool persistActionAfterScene)
        : this(nameEvent, order, id, methodToExecuteAction, onOneFrame, persistActionAfterScene, false, null) { }
    public MyAction(EnumEvent nameEvent, OrderAction order, string id, ExecuteAction methodToExecuteAction, bool onOneFrame, bool persistActionAfterScene,
        bool executeInAllScene, List<string> listSceneAllowExecute)
    {
        this.nameEvent = nameEvent;
        this.orderAction = order;
        this.id = id;
        this.executeAction = methodToExecuteAction;
        this.onOneFrame = onOneFrame;
        this.persistActionAfterScene = persistActionAfterScene;
        this.executeInAllScene = executeInAllScene;
        this.listSceneAllowExecute = listSceneAllowExecute;
    }

    #endregion

    /// <summary>
    /// Pemet d'exécuter l'action donnée lorsque l'event a trigger 
    /// </summary>
    /// <param name="objectLaunchEvent">objet ayant executée l'évenement</param>
    /// <param name="param">des paramêtres pour arricher avec des données</param>
    public void Action(object objectLaunchEvent, Dictionary<string, object> param)
    {
        // The sender and dictionary are passed through unchanged, so handlers must know which keys
        // the launcher put in.
        executeAction(this, objectLaunchEvent, param);
    }

    public EnumEvent GetNameEvent()
    {
        return this.nameEvent;
    }

    public OrderAction GetOrderAction()
    {
        return this.orderAction;
    }

    public string GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Vrai si la méthode de l'action appartient à un objet détruit
    /// </summary>
    public bool IsDestroyed()
    {
        // UnityEngine.Object overloads ==, so a destroyed component compares equal to null; static
        // methods or plain C# targets are never reported destroyed.
        return executeAction.Target is Object && (Object)executeAction.Target == null;
    }
}
