/// <summary>
/// Endless run: the same run as GSGame, in endless mode.
/// </summary>
public class GSEndless : GSGame
{
    public GSEndless()
    {
        pGameState = EGameState.GSEndless;
        pGameMode = EGameMode.EndlessGame;
    }
}
