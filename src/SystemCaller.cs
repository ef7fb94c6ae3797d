/*
 * Stateless wrapper over Platform.PlatformSdk. The event methods forward a name, label and value
 * to Event, and the switch methods return Switch for a fixed key. QuitGame ends the application,
 * so calls may come in any order.
 */
using UnityEngine;

/// <summary>
/// Calls into the platform SDK: event logging and the feature switches (1 = on).
/// </summary>
public class SystemCaller : SingletonNoMono<SystemCaller>
{
    #region Events
    public void FailLevel(string passId)
    {
        // The pass id goes as the label, and the value is always "1".
        Platform.PlatformSdk.Event("faillevel", passId, "1");
    }

    public void OnEvent(string eventName, string label, string value)
    {
        Platform.PlatformSdk.Event(eventName, label, value);
    }

    public void GameActStart_Function()
    {
        Platform.PlatformSdk.Event("gameact", "start", "1");
    }
    #endregion

    #region Switches
    public int AboutInfoShow_Function()
    {
        return Platform.PlatformSdk.Switch("AboutInfoShow");
    }

    public int ShowTip_Function()
    {
        return Platform.PlatformSdk.Switch("ShowTip");
    }

    public int Buy_Function()
    {
        return Platform.PlatformSdk.Switch("Buy");
    }

    public int GameAct_Function()
    {
        return Platform.PlatformSdk.Switch("GameAct");
    }
    #endregion

    public void QuitGame()
    {
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }
}
