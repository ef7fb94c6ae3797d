using UnityEngine;

public class RoleService : SingletonNoMono<RoleService>
{
    private Role mRunningRole;
    private Transform mPlayer;

    public Role GetRunningRole()
    {
        return mRunningRole;
    }

    // The role's view is spawned under a new "Player" root, which the controller moves.
    public Role CreateRole(int roleId)
    {
        ClearRole();
        mPlayer = new GameObject("Player").transform;
        GameData.Instance.Player = mPlayer;
        Transform t = MonoSingleton<PoolsManager>.Instance.Spawn("CharaterPool", "Prefabs/Roles/" + roleId);
        t.parent = mPlayer;
        mRunningRole = t.GetComponent<Role>();
        mRunningRole.Init(roleId);
        return mRunningRole;
    }

    public void ClearRole()
    {
        // The role is not reused: a pooled hero would carry its power-up timers, boxes and state
        // components into the next run. It goes with the root; its magnet loop plays on the
        // AudioManager, so it is stopped here.
        AudioManager.Instance.StopAudio("item_magnet");
        if (mPlayer != null)
        {
            Object.Destroy(mPlayer.gameObject);
        }
        mRunningRole = null;
        mPlayer = null;
    }
}
