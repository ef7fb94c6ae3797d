/*
 * Lazily created singleton system for scene switching and a few global keys. LoadAsyncScene saves
 * player config, shows a LoadingPanel and runs DoLoadAsynceScene through GameInterface. That
 * coroutine frees unused assets, tells GameInterface the level is unloading, then polls the async
 * load and passes its progress to the panel. FinishChangeScene hides and deletes the panel
 * afterwards. GameContinue and GameStop set Time.timeScale and GameData.IsPlaying together.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 场景管理
/// </summary>
public class GameSceneManager : SystemBase
{
    #region Singleton
    private static object mLock = new object();
    private static GameSceneManager mInstance = null;

    public static GameSceneManager Instance
    {
        get
        {
            // Every read takes the lock, so only one instance is ever created, even if several
            // threads read Instance at once.
            lock (mLock)
            {
                if (mInstance == null) mInstance = new GameSceneManager();
                return mInstance;
            }
        }
    }
    #endregion

    LoadingPanel                        mLoadingPanel;          // 异步加载场景UI
    float                               mProcess;               // 异步加载场景中状态记录       

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
    }
    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
    }
    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);

        // 退出游戏 for android
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SystemCaller.Instance.QuitGame();
        }

        // GetKey is true on every frame the key is held, so holding T for 10 frames raises
        // timeScale from 1.0 to 2.0. This code sets no upper limit.
        if (Input.GetKey(KeyCode.T))
        {
            Time.timeScale += 0.1f;
        }

        if (Input.GetKey(KeyCode.R))
        {
            Time.timeScale = 1.0f;
        }
    }

    #region Level Opreation

    /// <summary>
    /// async load with loadingpanel
    /// </summary>
    /// <param name="pt"> async target</param>
    public void LoadAsyncScene(ParamTable pt)
    {
        // save target data
        DataCenter.Instance.PlayerData.SaveConfigData();

        // do load target scene
        mLoadingPanel = UIManager.Instance.CreateAndGetUIPage<LoadingPanel>();
        // The panel field is shared with DoLoadAsynceScene and FinishChangeScene.
        if (null != mLoadingPanel)
        {
            mLoadingPanel.Show();
        }

        GameInterface.Instance.DoCoroutine(DoLoadAsynceScene, pt);
    }

    // load scene by name or index of target scene
    public IEnumerator DoLoadAsynceScene(ParamTable pt)
    {
        // Yielding the unload operation waits for it to finish before collecting garbage.
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // The ParamTable must carry the target scene under the SCENE_NAME key.
        string targetScene = pt.GetString("SCENE_NAME");

        // The scene is only loaded when LoadAsyncScene managed to create a panel.
        if (null != mLoadingPanel)
        {
            // clear runningData, the data om game will be reset, so explor should save needed data
            GameInterface.Instance.OnLevelGoingUnload();

            // async load target scene
            AsyncOperation asyn = Application.LoadLevelAsync(targetScene);

            // progress runs from 0 to 1. Yielding 0 waits one frame, so the panel updates once per
            // frame until the load is done.
            while (!asyn.isDone)
            {
                mProcess = asyn.progress;
                mLoadingPanel.SetLoadingPercentage(mProcess);
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Clearing the field means a repeated call does nothing.
    /// </summary>
    public void FinishChangeScene()
    {
        if (null != mLoadingPanel)
        {
            mLoadingPanel.Hide();
            UIManager.Instance.DeleteUI(mLoadingPanel);
            mLoadingPanel = null;
        }
    }

    #endregion

    //-------------------------------------------------------------------------------
    public void GameContinue()
    {
        Time.timeScale = 1.0f;
        GameData.Instance.IsPlaying = true;
    }

    public void GameStop()
    {
        // WaitForSeconds uses scaled time, so timed effect recycling in EffectItem also pauses
        // until GameContinue restores 1.0.
        Time.timeScale = 0.0f;
        GameData.Instance.IsPlaying = false;
    }
}
