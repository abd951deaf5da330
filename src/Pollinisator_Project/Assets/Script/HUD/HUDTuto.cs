/*
 * Shows a paged tutorial overlay. The Pause button opens it on the first sprite and freezes the
 * game with Time.timeScale 0. Next pages through listSprite. Cancel, Pause again or paging past
 * the last sprite hides it and restores timeScale 1. The overlay is shown and hidden only through
 * the alpha of every child Graphic, never by deactivating the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDTuto : MonoBehaviour
{
    public Sprite[] listSprite;
    public Image image;

    private int currentNumberSprite = 0;

    Graphic[] listGraphic;

    bool isDisplay = false;

    private void Awake()
    {
        // Collected once here, so Graphics added later are not faded.
        listGraphic = GetComponentsInChildren<Graphic>();
        ChangeFade(0);
    }

    private void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            if (!isDisplay)
            {
                currentNumberSprite = 0;
                image.sprite = listSprite[currentNumberSprite];
                isDisplay = true;
                ChangeFade(1);

                Time.timeScale = 0f;
            }
            else
            {
                isDisplay = false;
                ChangeFade(0);
                Time.timeScale = 1f;
            }
        }

        if (Input.GetButtonDown("Cancel"))
        {
            if (isDisplay)
            {
                isDisplay = false;
                ChangeFade(0);
                Time.timeScale = 1f;
            }
        }


        if (Input.GetButtonDown("Next"))
        {
            currentNumberSprite++;
            // With three sprites, Next from index 2 gives 3, which closes the overlay and wraps
            // back to 0.
            if (currentNumberSprite >= listSprite.Length)
            {
                isDisplay = false;
                ChangeFade(0);
                Time.timeScale = 1f;
                currentNumberSprite = 0;
            }
            image.sprite = listSprite[currentNumberSprite];
        }
    }

    private void ChangeFade(float fade)
    {
        foreach (Graphic item in listGraphic)
        {
            Color col = item.color;
            col.a = fade;
            item.color = col;
        }
    }
}
