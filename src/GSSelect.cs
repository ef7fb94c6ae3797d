/// <summary>
/// Level select state, in the "Main" level.
/// </summary>
public class GSSelect : GameStateBase
{
    public GSSelect()
    {
        pGameState = EGameState.GSSelect;
    }

    public override void Enter()
    {
        base.Enter();
        GoToScene("Main");
    }

    protected override void OnSceneReady()
    {
        // Shown from OnSceneReady, not Enter, after GoToScene("Main").
        UIManager.Instance.ShowPanel<PassSelectPanel>();
    }

    public override void Exit()
    {
        base.Exit();
        UIManager.Instance.HidePanel<PassSelectPanel>();
    }
}
