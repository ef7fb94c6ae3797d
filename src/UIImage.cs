/*
 * Keeps the Image found on this object at creation and lets callers swap its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImage : UIElement
{
    public Image image;

    protected override void OnCreate()
    {
        base.OnCreate();
        image = GetComponent<Image>();
    }

    public void SetSprit(Sprite sprite)
    {
        if (image != null) image.sprite = sprite;
    }
}
