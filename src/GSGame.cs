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

    protected override void OnSceneReady()
    {
        GameData.Instance.Clear();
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
