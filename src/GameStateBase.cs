using UnityEngine;

/// <summary>
/// Base of the game states. A state that needs another level loads it through GameSceneManager;
/// OnSceneReady runs once its level is there.
/// </summary>
public class GameStateBase
{
    public EGameState pGameState;
    public EGameMode pGameMode;

    private bool mWaitLevel;

    public virtual void Enter()
    {
    }

    public virtual void Exit()
    {
    }

    public virtual void Update(float dt)
    {
    }

    /// <summary>
    /// GameInterface forwards OnLevelWasLoaded here.
    /// </summary>
    public void OnLevelLoaded()
    {
        GameSceneManager.Instance.FinishChangeScene();
        // Only the load this state asked for makes it ready, so it is never set up twice.
        if (!mWaitLevel)
        {
            return;
        }
        mWaitLevel = false;
        OnSceneReady();
    }

    protected virtual void OnSceneReady()
    {
    }

    protected void GoToScene(string sceneName, bool reload = false)
    {
        if (!reload && Application.loadedLevelName == sceneName)
        {
            OnSceneReady();
            return;
        }
        mWaitLevel = true;
        ParamTable pt = new ParamTable();
        pt.Set("SCENE_NAME", sceneName);
        GameSceneManager.Instance.LoadAsyncScene(pt);
    }
}
