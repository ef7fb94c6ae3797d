public class UIButton : UIImage
{
    /// <summary>
    /// Adds the handler to the object's click listener, beside any bound before.
    /// </summary>
    public void OnBindEventClick(EventTriggerListener.VoidDelegate handler)
    {
        EventTriggerListener.Get(gameObject).onClick += handler;
    }
}
