/// <summary>
/// Holds the current game state; ChangeGS exits it and enters a new one.
/// </summary>
public class GameStateManager : SingletonNoMono<GameStateManager>
{
    public GameStateBase pCurrentGS;

    public void ChangeGS<T>() where T : GameStateBase, new()
    {
        if (pCurrentGS != null)
        {
            pCurrentGS.Exit();
        }
        // Set before Enter, because a state whose level is already loaded gets ready inside Enter.
        pCurrentGS = new T();
        pCurrentGS.Enter();
    }

    public void Update(float dt)
    {
        if (pCurrentGS != null)
        {
            pCurrentGS.Update(dt);
        }
    }
}
