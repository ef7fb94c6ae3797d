/*
 * Settings dialog with three toggles backed by PlayerData game-control flags 0 to 2, plus Close
 * and an optional About button. OnCreate binds each button to ButtonClick and stores the toggles
 * in TogList, whose order gives each toggle's flag index. OnShow draws the toggles from the flags,
 * and clicks flip a flag at once. OnHide copies flags 0 and 1 into the music and sound settings
 * and starts or stops the background track to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : UIBoxBase
{
    private UIButtonToggleDot Toggle1;
    private UIButtonToggleDot Toggle2;
    private UIButtonToggleDot Toggle3;
    private UIButton AboutBtn;

    /// <summary>
    /// A toggle's index in this list is the game-control flag OnShow reads for it, so Toggle1 to
    /// Toggle3 map to flags 0 to 2.
    /// </summary>
    private List<UIButtonToggleDot> TogList = new List<UIButtonToggleDot>();


    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);
        AboutBtn = GetElement<UIButton>("AboutBtn");
        AboutBtn.OnBindEventClick(ButtonClick);
        Toggle1 = GetElement<UIButtonToggleDot>("ToggleItem1");
        Toggle1.OnBindEventClick(ButtonClick);
        Toggle2 = GetElement<UIButtonToggleDot>("ToggleItem2");
        Toggle2.OnBindEventClick(ButtonClick);
        Toggle3 = GetElement<UIButtonToggleDot>("ToggleItem3");
        Toggle3.OnBindEventClick(ButtonClick);

        TogList.Add(Toggle1);
        TogList.Add(Toggle2);
        TogList.Add(Toggle3);
    }


    protected override void OnShow()
    {
        base.OnShow();

        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound);

        // About is shown only when the system caller returns 1.
        if (SingletonNoMono<SystemCaller>.Instance.AboutInfoShow_Function() == 1)
        {
            AboutBtn.gameObject.SetActive(true);
        }
        else
        {
            AboutBtn.gameObject.SetActive(false);
        }

        for (int i = 0; i < TogList.Count; i++)
        {
            TogList[i].RefreshToggle(DataCenter.Instance.PlayerData.GameCtlStateCheck(i));
        }
    }

    protected override void OnHide()
    {
        base.OnHide();

        // Music and sound settings take effect on close rather than on each click: flag 0 drives
        // music and flag 1 drives sound.
        PlayerData pd = DataCenter.Instance.PlayerData;
        pd.IsMusicOpen = pd.GameCtlStateCheck(0);
        pd.IsSoundOpen = pd.GameCtlStateCheck(1);

        if (pd.IsMusicOpen)
        {
            // The looping track is started only if it is not already playing, so an open menu does
            // not restart it.
            if (!AudioManager.Instance.IsAudioPlaying("zutiqu"))
            {
                AudioManager.Instance.PlayAudio("zutiqu", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
            }
        }
        else
        {
            AudioManager.Instance.StopAudio("zutiqu");
        }
    }

    public void ButtonClick(GameObject go)
    {
        if (go.name.Equals("Close"))
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.Sound);
            Hide();
        }
        else if (go.name.Equals("ToggleItem1"))
        {
            // ToggleClick returns the new toggle state, which sets or clears flag 0; the next two
            // branches do the same for flags 1 and 2.
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
            {
                DataCenter.Instance.PlayerData.GameCtlStateAdd(0);
            }
            else
            {
                DataCenter.Instance.PlayerData.GameCtlStateMin(0);
            }
        }
        else if (go.name.Equals("ToggleItem2"))
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
            {
                DataCenter.Instance.PlayerData.GameCtlStateAdd(1);
            }
            else
            {
                DataCenter.Instance.PlayerData.GameCtlStateMin(1);
            }
        }
        else if (go.name.Equals("ToggleItem3"))
        {
            if (go.GetComponent<UIButtonToggleDot>().ToggleClick())
            {
                DataCenter.Instance.PlayerData.GameCtlStateAdd(2);
            }
            else
            {
                DataCenter.Instance.PlayerData.GameCtlStateMin(2);
            }
        }
        else if (go.name.Equals("AboutBtn"))
        {
            Hide();
            ShowPanel<AboutUSPanel>();
        }
    }

}
