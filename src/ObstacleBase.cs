using UnityEngine;

// An obstacle: touching it hurts the running role; an attack breaks it for its score.
public class ObstacleBase : ItemBase
{
    public override void GetItem()
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (role != null)
        {
            role.AnimController.TouchObstacle(true, 1);
        }
    }

    public virtual void BeAttack(int hpDecrease)
    {
        PropData data;
        if (ConfigDataT<PropData>.dataMap.TryGetValue(id, out data))
        {
            ObUpdateScore(transform, data.uiScore);
        }
        SpawnManager.Instance.DespawnItem(transform);
    }

    public void ObUpdateScore(Transform target, int score)
    {
        GameData.Instance.AddScore(score);
    }
}
