/*
 * Shows one pet food entry. SetUI reads the food's config by foodID to set its icon, cost currency
 * icon and effect text, then RefreshUI shows either the owned stock or the price. Clicking the
 * button passes foodID to onClickFood when a handler is set. foodID must be assigned before SetUI,
 * and the pet food stock dictionary must contain it.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PetFood : UIElement
{
    public FoodDelegate onClickFood;

    public UIButton FoodBtn;
    private UIImage CostType;
    private UIText CostValue;
    private UIText Effect;

    private int costID;
    private int costValue;

    public int foodID { get; set; }

    protected override void OnCreate()
    {
        base.OnCreate();

        FoodBtn = GetElement<UIButton>("FoodBtn");
        FoodBtn.OnBindEventClick(BindFoodOnclick);
        CostType = GetElement<UIImage>("CostType");
        CostValue = GetElement<UIText>("CostValue");
        Effect = GetElement<UIText>("Effect");
    }

    public void BindFoodOnclick(GameObject go)
    {
        if (onClickFood != null)
        {
            onClickFood.Invoke(foodID);
        }
    }


    public void SetUI()
    {
        costID = ConfigDataT<PetFoodData>.dataMap[foodID].costID;
        costValue = ConfigDataT<PetFoodData>.dataMap[foodID].costValue;
        StringBuilder strNameBuilder = new StringBuilder();
        strNameBuilder.AppendFormat("Image/PetPanel/{0}", foodID);
        FoodBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(strNameBuilder.ToString()));
        FoodBtn.image.SetNativeSize();
        // Empties the builder so it can be reused for the next string.
        strNameBuilder.Length = 0;
        // Foods with costID 10045 show a level gain of one; all others show their experience gain
        // from expAdd.
        if (costID == 10045)
        {
            strNameBuilder.AppendFormat("等级+1");
        }
        else
        {
            strNameBuilder.AppendFormat("经验+{0}", ConfigDataT<PetFoodData>.dataMap[foodID].expAdd);
        }

        Effect.SetText(strNameBuilder.ToString());
        strNameBuilder.Length = 0;
        strNameBuilder.AppendFormat("Image/CommonIcon/{0}", costID);
        CostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(strNameBuilder.ToString()));

        RefreshUI();
    }

    public void RefreshUI()
    {
        StringBuilder strNameBuilder = new StringBuilder();
        var stock = DataCenter.Instance.PetDataHandle.PetFoodDic[foodID];
        // The currency icon and price appear only when stock is below 1 and costID is not 10045.
        // For example, stock 0 with costValue 50 shows the icon and the padded text 50, while
        // stock 3 shows the stock count.
        CostType.gameObject.SetActive(stock < 1 && costID != 10045);
        if (stock > 0 || ConfigDataT<PetFoodData>.dataMap[foodID].costID == 10045)
        {
            strNameBuilder.AppendFormat("库存：  {0}", stock);
            CostValue.SetText(strNameBuilder.ToString());
        }
        else
        {
            strNameBuilder.Length = 0;
            int curValue = ConfigDataT<PetFoodData>.dataMap[foodID].costValue;
            strNameBuilder.AppendFormat("      {0}", curValue);
            CostValue.SetText(strNameBuilder.ToString());
        }
    }

    public delegate void FoodDelegate(int id);
}
