/*
 * Wraps a UI dot that finds its child named Img at creation and shows or hides it.
 */
using UnityEngine;

public class UIImageDot : UIImage{
    private const string ImgName = "Img";

    public Transform ChildImg;

    protected override void OnCreate()
    {
        base.OnCreate();
        gameObject.SetActive(true);
        ChildImg = transform.Find(ImgName);
        if (ChildImg == null)
        {
            Debug.LogError("UIImageDot Havn't Img Name");
        }

    }

    public void ShowAndHide(bool flag){
        // ChildImg is null when no Img child was found, so toggling then does nothing.
        if (ChildImg != null) {
            ChildImg.gameObject.SetActive(flag);
        }
    }

    public void BeginAnimation(float time,Vector3 fromPos,Vector3 toPos){
    }
}
