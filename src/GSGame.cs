/// <summary>
/// A run of the level PassData.curGamePass. Every entry reloads "GameScreen", so a restart starts
/// from a fresh run.
/// </summary>
public class GSGame : GameStateBase
{
    public GSGame()
    {
        pGameState = EGameState.GSGame;
        pGameMode = EGameMode.NormalGame;
    }

    public override void Enter()
    {
        base.Enter();
        GoToScene("GameScreen", true);
    }

    /// <summary>
    /// The run's data was cleared by GameInterface.OnLevelGoingUnload while the level reloaded.
    /// </summary>
    protected override void OnSceneReady()
    {
        Role role = SingletonNoMono<RoleService>.Instance.CreateRole(DataCenter.Instance.RoleDataHandle.curRoleID);
        SingletonNoMono<PetService>.Instance.CreatPet(DataCenter.Instance.PetDataHandle.curPetId);
        UIManager.Instance.ShowPanel<GamePanel>();
        role.AnimController.StartRun();
        GameSceneManager.Instance.GameContinue();
    }

    public override void Exit()
    {
        base.Exit();
        UIManager.Instance.HidePanel<GamePanel>();
    }
}
