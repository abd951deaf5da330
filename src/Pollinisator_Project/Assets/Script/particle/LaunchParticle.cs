/*
 * Spawns prefab when eventLaunch fires, choosing the spot from the event data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe permettent de lancer une particle de l'objet courant, sur un event donnée.
/// </summary>
public class LaunchParticle : MonoBehaviour {
    [Header("Particle")]
    public GameObject prefab;
    public bool parent;

    [Header("Event")]
    public EnumEvent eventLaunch = EnumEvent.COLLIDE_GROUND;
    /// <summary>
    /// Element recuperer dans le diccionaire, représentant la position du lancement
    /// </summary>
    public string loginParamPosition = string.Empty;

    private void Awake()
    {
        MyAction action = new MyAction(eventLaunch, OrderAction.EXECUTE, "launchParticle", LaunchEvent);
        MyEvent.AddAction(action);
    }

    public void LaunchEvent(MyAction myAction, object objLauncher, Dictionary<string, object> param)
    {
        // Placement is tried in order: the custom key, then "Position", both only when parent is
        // false, then a "Transform" entry whose transform parents the new instance, then a
        // GameObject launcher; if none match nothing spawns.
        if (loginParamPosition != string.Empty && !parent && param.ContainsKey(loginParamPosition))
        {
            MyInstantiate((Vector3)param[loginParamPosition], prefab.transform.rotation);
        }
        else if (param.ContainsKey("Position") && !parent)
        {
            // AreaPollination's POLLINATION event supplies "Position", so with an empty custom key
            // and parent false the particle appears where the pollen was.
            MyInstantiate((Vector3)param["Position"], prefab.transform.rotation);
        }
        else if (param.ContainsKey("Transform"))
        {
            Transform transf = (Transform)param["Transform"];
            GameObject go = MyInstantiate(transf.position, transf.rotation);
            go.transform.parent = transf;
        }
        else if (objLauncher.GetType() == typeof(GameObject))
        {
            GameObject go = (GameObject)objLauncher;
            MyInstantiate(go.transform.position, go.transform.rotation);
        }
    }

    GameObject MyInstantiate(Vector3 position, Quaternion rotation)
    {
        return (GameObject)Instantiate(prefab, position, rotation);
    }

}
