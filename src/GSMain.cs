/// <summary>
/// Main state: the title screen in the "Main" level.
/// </summary>
public class GSMain : GameStateBase
{
    public GSMain()
    {
        pGameState = EGameState.GSMain;
    }

    public override void Enter()
    {
        base.Enter();
        GoToScene("Main");
    }

    protected override void OnSceneReady()
    {
        UIManager.Instance.ShowPanel<MainPanel>();
    }

    public override void Exit()
    {
        base.Exit();
        UIManager.Instance.HidePanel<MainPanel>();
        // The lobby's Begin button changes state without closing the lobby itself, and the level
        // map may have been opened over the main state.
        UIManager.Instance.HidePanel<RushModPanel>();
        UIManager.Instance.HidePanel<PassSelectPanel>();
    }
}
