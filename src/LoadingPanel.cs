/// <summary>
/// Animates a loading message by adding one dot on each SetLoadingPercentage call and ignores the
/// progress value; once six dots show, the next call starts again from the base text.
/// PlayShowAnimation is overridden to do nothing.
/// </summary>
public class LoadingPanel : UIBoxBase
{
    const string DEFAULT_LOADING_TEXT = "正在加载中";

    UIText LoadingRemind;

    string remindSb;
    int dotCnt;

    protected override void OnCreate()
    {
        base.OnCreate();
        remindSb = DEFAULT_LOADING_TEXT;
        dotCnt = 0;
        LoadingRemind = GetElement<UIText>("LoadingRemind");
    }

    public void SetLoadingPercentage(float process)
    {
        if(dotCnt > 5)
        {
            remindSb = DEFAULT_LOADING_TEXT;
            dotCnt = 0;
        }
        remindSb += ".";
        dotCnt += 1;
        LoadingRemind.SetText(remindSb);
    }

    public override void PlayShowAnimation()
    {

    }
}
