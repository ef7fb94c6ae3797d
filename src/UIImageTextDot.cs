/*
 * Shows one prop with its icon, a count text and a tip read from PropData, and adds a particle
 * effect. refresh fills the display and starts PlayEffectAfter on GameInterface.Instance. That
 * coroutine plays the effect through MiscUIAnimationManager and stores the returned handle. While
 * the "GameScreen" scene is loaded, Update then steps the effect's particle system by hand.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class UIImageTextDot : UIImage
{
    private const string TextName = "Text";

    public Image conImg;
    public Text tfText;
    public Text ImgText;
    public Transform TmgTextOb;

    public UIBoxBase uiBoxBase;

    public int EffectTfID = 0;
    public Transform EffectTf;
    public EffectSometing effect = new EffectSometing();
    protected override void OnCreate()
    {
        base.OnCreate();
        conImg = transform.Find("conImg").GetComponent<Image>();
        tfText = transform.Find(TextName).GetComponent<Text>();
        TmgTextOb = transform.Find("Img");
        ImgText = TmgTextOb.Find("ImgText").GetComponent<Text>();

        EffectTf = transform.Find("Effect");
    }

    public void refresh(string pathImg, int propId, string count, bool showTxt = true, UIBoxBase box = null)
    {
        // The icon path is the prefix with the prop id appended, and the same id keys the tip
        // lookup below.
        conImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg + propId.ToString());
        conImg.gameObject.SetActive(true);
        TmgTextOb.gameObject.SetActive(showTxt);
        // The count is shown as given, with no thousands abbreviation.
        tfText.text = "x" + count;
        ImgText.text = ConfigDataT<PropData>.dataMap[propId].tips;

        uiBoxBase = box;
        // Running the coroutine on GameInterface.Instance keeps it alive if this object is
        // deactivated before the delay ends.
        GameInterface.Instance.StartCoroutine(PlayEffectAfter(0.0f));
    }


    void Update()
    {
        if (Application.loadedLevelName == "GameScreen")
        {
            if (effect.pSystem != null)
            {
                // Stepping with unscaled delta time keeps the effect moving while Time.timeScale
                // is 0. Arguments true and false simulate child systems too and continue rather
                // than restart.
                effect.pSystem.Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }

    IEnumerator PlayEffectAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        effect = MiscUIAnimationManager.Instance.PlayEffect(EffectTf, "Prefabs/Effects/40088", Vector3.one, uiBoxBase, true);
        // The effect's id is kept separately from the handle in EffectTfID.
        EffectTfID = effect.EffectID;
    }

}
