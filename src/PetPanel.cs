using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pet feeding screen: one PetFood row per food. A food comes from stock, or is bought with its
/// cost when none is left, and goes to the current pet.
/// </summary>
public class PetPanel : UIBoxBase
{
    private GameObject FoodTemplate;
    private Dictionary<int, PetFood> Foods = new Dictionary<int, PetFood>();

    protected override void OnCreate()
    {
        base.OnCreate();
        FoodTemplate = transform.Find("FoodList/PetFood").gameObject;
        GetElement<UIButton>("CloseBtn").OnBindEventClick(OnCloseClick);
    }

    protected override void OnShow()
    {
        base.OnShow();
        RemoveDynamicElements(true);
        Foods.Clear();
        foreach (KeyValuePair<int, PetFoodData> kv in ConfigDataT<PetFoodData>.dataMap)
        {
            PetFood food = AddElement<PetFood>(FoodTemplate, "PetFood" + kv.Key);
            food.gameObject.SetActive(true);
            food.foodID = kv.Key;
            food.onClickFood = OnClickFood;
            food.SetUI();
            Foods[kv.Key] = food;
        }
    }

    private void OnClickFood(int foodId)
    {
        PetFoodData row = ConfigDataT<PetFoodData>.dataMap[foodId];
        PetDataHandle pet = DataCenter.Instance.PetDataHandle;
        int stock;
        pet.PetFoodDic.TryGetValue(foodId, out stock);
        if (stock > 0)
        {
            pet.PetFoodDic[foodId] = stock - 1;
        }
        else
        {
            PlayerData player = DataCenter.Instance.PlayerData;
            // MinusProp deducts nothing when the player has too little.
            if (!player.MinusProp(row.costID, row.costValue))
            {
                PropData prop;
                string name = ConfigDataT<PropData>.dataMap.TryGetValue(row.costID, out prop) ? prop.name : row.costID.ToString();
                ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.Confirm, name + "不足！"));
                return;
            }
            DataCenter.Instance.PlayerData = player;
        }

        // Level tokens (10045) raise the level by one, other foods add experience.
        if (row.costID == 10045)
        {
            AddTo(pet.PetStateDic, pet.curPetId, 1);
        }
        else
        {
            AddTo(pet.PetExpDic, pet.curPetId, row.expAdd);
        }
        DataCenter.Instance.PetDataHandle = pet;
        Foods[foodId].RefreshUI();
    }

    private static void AddTo(Dictionary<int, int> dic, int key, int value)
    {
        int old;
        dic.TryGetValue(key, out old);
        dic[key] = old + value;
    }

    private void OnCloseClick(GameObject go)
    {
        Hide();
        ShowPanel<RushModPanel>();
    }
}
