/// <summary>
/// Button whose sprite shows what a click does; ButtonMode is read by the click handler.
/// </summary>
public class UIButtonDot : UIButton
{
    public UIButtonDotMode ButtonMode { get; private set; }

    public void Refresh(string spritePath, UIButtonDotMode mode)
    {
        ButtonMode = mode;
        SetSprit(ObjectLoader.GetSpriteBySpriteHolder(spritePath));
    }
}
