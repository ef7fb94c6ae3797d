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
        // The role goes back to the pool first, so destroying the root leaves it alive.
        if (mRunningRole != null)
        {
            MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("CharaterPool", mRunningRole.transform);
        }
        if (mPlayer != null)
        {
            Object.Destroy(mPlayer.gameObject);
        }
        mRunningRole = null;
        mPlayer = null;
    }
}
