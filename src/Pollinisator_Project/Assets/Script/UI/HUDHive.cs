/*
 * Hive screen that fades in after a day ends or a cycle starts and fades out on the next such
 * event, showing shop prices, upgrade levels, the day number and nectar stock. Both FINISH_DAY and
 * NEW_CYCLE run OnEventChangeCycle, which arms a fade. Update then drives that fade, with isAppear
 * choosing the direction and fade holding the running Fade. The buy events only refresh the shown
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDHive : MonoBehaviour
{
    Graphic[] listGraphic;

    public Button buttonChangeState;

    public Text textCostPollen;
    public Text textCostNectar;

    [Header("General data")]
    public Text textAllNectar;
    public Text numberDay;

    [Header("Summary Day")]
    public Text numberPollenDay;
    public Text numberNectarDay;

    float timeFade;
    Fade fade;
    bool changeFade = false;
    float startFade;

    [Header("Pollen")]
    public Image[] listImageLevelPollen = new Image[4];
    [Header("Nectar")]
    public Image[] listImageLevelNectar = new Image[4];

    /// <summary>
    /// True while the screen is hidden, so the next change event fades it in; false once shown, so
    /// the next one fades it out.
    /// </summary>
    bool isAppear = true;

    void Awake()
    {
        MyAction actionEndDay = new MyAction(EnumEvent.FINISH_DAY, OrderAction.EXECUTE, string.Empty, OnEventChangeCycle);
        MyEvent.AddAction(actionEndDay);

        MyAction actionNextCycle = new MyAction(EnumEvent.NEW_CYCLE, OrderAction.EXECUTE, string.Empty, OnEventChangeCycle);
        MyEvent.AddAction(actionNextCycle);

        MyAction ActionBuyNectar = new MyAction(EnumEvent.BUY_UP_NECTAR, OrderAction.EXECUTE, string.Empty, OnBuy);
        MyEvent.AddAction(ActionBuyNectar);

        MyAction actionBuyPollen = new MyAction(EnumEvent.BUY_UP_POLLEN, OrderAction.EXECUTE, string.Empty, OnBuy);
        MyEvent.AddAction(actionBuyPollen);

        listGraphic = GetComponentsInChildren<Graphic>();
        // Deactivated right away, so Start and the first ApplyText run only when the first change
        // event reactivates it.
        gameObject.SetActive(false);
        ChangeFade(0);
        buttonChangeState.interactable = false;
    }

    void Start()
    {
        ApplyText();
    }

    private void Update()
    {
        if (changeFade == true)
        {
            if (isAppear)
            {
                if (startFade <= Time.time)
                {

                    if (fade == null)
                    {
                        // The Fade is created on the first frame past startFade and applied from
                        // the next frame.
                        fade = new Fade(timeFade, 0f, 0f, false, startFade);
                        return;
                    }
                    if (fade.GetStateFade() == Fade.StateFade.Finish)
                    {
                        ChangeFade(1);
                        buttonChangeState.interactable = true;
                        fade = null;
                        changeFade = false;
                        isAppear = false;
                        return;
                    }
                    // The Fade's percentage is used directly as alpha while appearing and as 1
                    // minus it while disappearing.
                    ChangeFade(fade.GetPourcentage(Time.time));
                }
            }
            else
            {
                if (fade == null)
                {
                    fade = new Fade(timeFade, 0f, 0f, false, Time.time);
                    buttonChangeState.interactable = false;
                    return;
                }
                if (fade.GetStateFade() == Fade.StateFade.Finish)
                {
                    ChangeFade(0);
                    // Deactivating stops Update, so the changeFade flag left set here waits until
                    // OnEventChangeCycle reactivates the object.
                    gameObject.SetActive(false);
                    changeFade = true;
                    fade = null;
                    isAppear = true;
                    return;
                }
                ChangeFade(1 - fade.GetPourcentage(Time.time));
            }
        }
    }

    public void OnEventChangeCycle(MyAction ma, object o, Dictionary<string, object> d)
    {
        this.changeFade = true;
        this.timeFade = (float)d["TimeFadeScreen"];
        if (isAppear)
        {
            gameObject.SetActive(true);
            ApplyText();
            float offsetFade = (float)d["OffsetFadeScreen"];
            // Example: an offset of 1 received at time 10 starts the fade-in at 11; when the
            // screen is already shown no offset is read and the fade-out starts at once.
            startFade = Time.time + offsetFade;
        }
    }

    /// <summary>
    /// Methode permetant de rendre poisble ou non l'affichage du HUD
    /// </summary>
    /// <param name="fade">Valeur de transparence des éléments du HUD</param>
    private void ChangeFade(float fade)
    {
        foreach (Graphic item in listGraphic)
        {
            Color col = item.color;
            col.a = fade;
            item.color = col;
        }
    }

    private void ApplyLevel()
    {
        int pollen = ShopManager.instance.GetLevelPollen();
        int nectar = ShopManager.instance.GetLevelNectar();

        int i = 0;
        // Turns on the first min(level, length) images, e.g. level 2 with four images shows the
        // first two.
        for (i = 0; i < pollen && i < listImageLevelPollen.Length; i++)
        {
            listImageLevelPollen[i].gameObject.SetActive(true);
        }
        for (i = 0; i < nectar && i < listImageLevelNectar.Length; i++)
        {
            listImageLevelNectar[i].gameObject.SetActive(true);
        }
    }

    private void ApplyText()
    {
        textCostPollen.text = " - " + ShopManager.instance.GetPricePollen();
        textCostNectar.text = " - " + ShopManager.instance.GetPriceNectar();
        // Cycles count from 0, so cycle 0 displays as Day :1.
        numberDay.text = "Day :" + (GameManager.instance.GetNumberCycle() + 1);
        textAllNectar.text = "" + GameManager.instance.GetStockNectar();
    }

    public void OnBuy(MyAction ma, object o, Dictionary<string, object> d)
    {
        ApplyLevel();
        ApplyText();
    }
}
