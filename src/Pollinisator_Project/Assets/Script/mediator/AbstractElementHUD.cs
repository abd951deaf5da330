/*
 * Base for world objects with a label. Awake finds the first child Canvas and, if textHUD is
 * unset, the first Text under it. Subclasses then call SetText and SetActiveHUD, which do nothing
 * when those are missing. AddHUD builds such a canvas from the editor context menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represente un elmeent du HUD attaché a un objet du monde
/// </summary>
public abstract class AbstractElementHUD : MonoBehaviour
{
    [Header("HUD")]
    public Text textHUD;

    protected Canvas canvasHUD;

    #region Awake

    /// <summary>
    /// Subclasses that override this must call base.Awake, as AreaPollination does, or the canvas
    /// lookup never runs.
    /// </summary>
    protected virtual void Awake()
    {
        canvasHUD = GetComponentInChildren<Canvas>();
        if (textHUD == null && canvasHUD != null)
        {
            textHUD = canvasHUD.GetComponentInChildren<Text>();
        }
    }

    #endregion

    #region Gestion

    protected void SetText(string text)
    {
        if (textHUD != null)
        {
            textHUD.text = text;
        }
    }

    protected void SetActiveHUD(bool active)
    {
        if (canvasHUD != null)
        {
            canvasHUD.gameObject.SetActive(active);
        }
    }

    #endregion

    [ContextMenu("Add HUD")]
    public void AddHUD()
    {
        GameObject canvas = new GameObject();
        Canvas c = canvas.AddComponent<Canvas>();

        c.renderMode = RenderMode.WorldSpace;
        c.worldCamera = Camera.main;

        canvas.name = "Canvas";

        // Setting parent keeps the canvas's world position; it is then moved onto this object.
        canvas.transform.parent = transform;
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(4, 2);
        canvas.GetComponent<RectTransform>().transform.position = transform.position;

        // LookAtCamera keeps the canvas turned toward the viewer.
        canvas.AddComponent<LookAtCamera>();

        var scaler = canvas.AddComponent<CanvasScaler>();

        scaler.dynamicPixelsPerUnit = 30;

        GameObject textHud = new GameObject();
        Text text = textHud.AddComponent<Text>();

        textHud.name = "Text";

        textHud.GetComponent<RectTransform>().sizeDelta = new Vector2(4, 2);
        textHud.GetComponent<RectTransform>().transform.position = transform.position;

        text.resizeTextForBestFit = true;
        text.resizeTextMinSize = 1;
        text.resizeTextMaxSize = 40;

        text.text = "No text";

        textHud.transform.parent = canvas.transform;
    }
}
