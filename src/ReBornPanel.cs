/*
 * Shows the screen that follows a declined or expired revive offer. It plays the lose sound and
 * pauses the game while open, and resumes it on hide. Back records the level as failed and leaves
 * to the main or select state. Again retries the run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ReBornPanel : UIBoxBase
{
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("BtnList/BackBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BtnList/AgainBtn").OnBindEventClick(ButtonClick);
    }


    protected override void OnHide()
    {
        base.OnHide();
        //隐藏结算UI时继续
        GameSceneManager.Instance.GameContinue();
    }
    protected override void OnShow()
    {
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_lose", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound);
        GameSceneManager.Instance.GameStop();
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("BackBtn"))
        {
            Hide();
            // The failure is reported with the current pass before the state changes.
            SingletonNoMono<SystemCaller>.Instance.FailLevel(DataCenter.Instance.PassData.curGamePass.ToString());
            if (GameStateManager.Instance.pCurrentGS.pGameMode == EGameMode.EndlessGame)
            {
                // Endless data is saved before switching to GSMain so the run's progress is kept.
                EndlessTaskManager.Instance.SaveEndlessData();
                GameStateManager.Instance.ChangeGS<GSMain>();
            }
            else
            {
                GameStateManager.Instance.ChangeGS<GSSelect>();
            }           
        }
        else if (go.name.Equals("AgainBtn"))
        {
            // Only the normal and endless modes are handled. Any other mode ignores Again.
            switch (GameStateManager.Instance.pCurrentGS.pGameMode)
            {
                case EGameMode.NormalGame:  //点击=> 体力不足或者足够     
                    if (EnergyManager.Instance.EneryEnough())
                    {
                        Hide();
                        // The panel closes only when energy suffices. Otherwise it stays open
                        // behind the energy package offer.
                        EnergyManager.Instance.EneryPauseAction();
                    }
                    else
                    {
                        EnergyManager.Instance.EnergyPackageShow();
                    }

                    break;
                case EGameMode.EndlessGame:
                    GameStateManager.Instance.ChangeGS<GSEndless>();
                    break;
            }
        }
    }
}
