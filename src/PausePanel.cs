/*
 * Pause menu for the game modes. Showing it stops the game scene, and its three buttons, told
 * apart by GameObject name, resume, restart or leave depending on the current game state and mode.
 * Resuming hides the menu and re-shows the running mode's panel with its number flash. The other
 * paths resume the scene before changing state, except a normal or battle-space restart, which
 * goes through the energy check.
 */
using EnumDataDef;
using UnityEngine;

/// <summary>
///     游戏暂停界面
/// </summary>
public class PausePanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("InfoList/ContinueBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/RestartBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("InfoList/BackMapBtn").OnBindEventClick(ButtonClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_pause", transform);
        GameSceneManager.Instance.GameStop();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    private void ButtonClick(GameObject go)
    {
        base.OnButtonClick(go);
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans);

        // Battle-space play returns to BattleSpacePanel; normal and endless play both return to
        // GamePanel.
        if (go.name.Equals("ContinueBtn"))
        {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
                ContinueGame<GamePanel>();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                ContinueGame<BattleSpacePanel>();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
                ContinueGame<GamePanel>();
        }
        else if (go.name.Equals("RestartBtn"))
        {
            // Mode is checked before state, so a normal-mode game restarts through RestartGame
            // whatever its state; endless play instead re-enters GSEndless directly.
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.NormalGame)
                RestartGame();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                RestartGame();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                Hide();
                GameSceneManager.Instance.GameContinue();
                GameStateManager.Instance.ChangeGS<GSEndless>();
            }
        }
        else if (go.name.Equals("BackMapBtn"))
        {
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSGame)
                BackMapGame();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
                BackMapGame();
            else if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
            {
                Hide();
                GameSceneManager.Instance.GameContinue();
                GameStateManager.Instance.ChangeGS<GSMain>();
            }
            // The level failure is reported on every back-to-map click, whichever state matched.
            SystemCaller.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
        }
    }

    public void ContinueGame<T>() where T : UIBoxBase
    {
        Hide();
        ShowPanel<T>();
        // T is looked up again through UIManager to start its number flash after it is shown.
        UIManager.Instance.GetUIPage<T>().StartNumFlash();
    }


    public void RestartGame()
    {
        // Battle-space state is set to 0 before the energy check; without enough energy the menu
        // stays open and the energy package is shown instead.
        DataCenter.Instance.PlayerData.GameBattleSpaceStateChange(0);

        if (EnergyManager.Instance.EneryEnough())
        {
            Hide();
            EnergyManager.Instance.EneryPauseAction();
        }
        else
        {
            EnergyManager.Instance.EnergyPackageShow();
        }
    }

    public void BackMapGame()
    {
        Hide();
        GameSceneManager.Instance.GameContinue();
        GameStateManager.Instance.ChangeGS<GSSelect>();
    }
}
