/// <summary>
/// Energy paid for starting a level.
/// </summary>
public class EnergyManager : SingletonNoMono<EnergyManager>
{
    public bool EneryEnough()
    {
        return DataCenter.Instance.PlayerData.Energy >= SingletonNoMono<GameGlobalData>.Instance.energyCost;
    }

    /// <summary>
    /// Spends one start's energy and (re)starts the level PassData.curGamePass.
    /// </summary>
    public void EneryPauseAction()
    {
        PlayerData data = DataCenter.Instance.PlayerData;
        data.Energy -= SingletonNoMono<GameGlobalData>.Instance.energyCost;
        DataCenter.Instance.PlayerData = data;
        GameStateManager.Instance.ChangeGS<GSGame>();
    }

    public void EnergyPackageShow()
    {
        UIManager.Instance.ShowPanel<PaymentPanel>();
    }
}
