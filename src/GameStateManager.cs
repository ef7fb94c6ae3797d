/// <summary>
/// Holds the current game state; ChangeGS exits it and enters a new one.
/// </summary>
public class GameStateManager : SingletonNoMono<GameStateManager>
{
    public GameStateBase pCurrentGS;

    private System.Action mHeldChange;

    public void ChangeGS<T>() where T : GameStateBase, new()
    {
        // Asked for inside a panel's OnShow (the lobby's guide check), the change waits until the
        // show is done, so the old state's Exit never hides that panel in the middle of its OnShow.
        if (UIElement.ShowsRunning > 0)
        {
            mHeldChange = ChangeGS<T>;
            return;
        }
        if (pCurrentGS != null)
        {
            pCurrentGS.Exit();
        }
        // Set before Enter, because a state whose level is already loaded gets ready inside Enter.
        pCurrentGS = new T();
        pCurrentGS.Enter();
    }

    public void RunHeldChange()
    {
        System.Action change = mHeldChange;
        mHeldChange = null;
        if (change != null) change();
    }

    public void Update(float dt)
    {
        if (pCurrentGS != null)
        {
            pCurrentGS.Update(dt);
        }
    }
}
