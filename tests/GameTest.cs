using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the host does, with its own save folder and fresh singletons, for each test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "zzx-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", SaveDir);
        Boot();
    }

    /// <summary>
    /// Starts the game as the host does; booting again reads the save left before.
    /// </summary>
    protected static void Boot()
    {
        Engine.Reset();
        Engine.Out = TextWriter.Null;
        ResetSingletons();
        Billing.AppStore.PaysOrder = null;
        Platform.PlatformSdk.Switches.Clear();
        new GameObject("GameInterface").AddComponent<GameInterface>();
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }

    /// <summary>
    /// Drops every singleton instance of the game so the next boot builds them anew.
    /// </summary>
    static void ResetSingletons()
    {
        foreach (Type type in typeof(GameInterface).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "mInstance" || f.Name == "<Instance>k__BackingField") f.SetValue(null, null);
                }
            }
        }
    }

    /// <summary>
    /// Puts a control from its view on screen, as the host's element command does.
    /// </summary>
    protected static T Element<T>(string view) where T : UIElement
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + view), UIManager.Instance.UIRoot);
        T element = go.AddComponent<T>();
        typeof(UIElement).GetMethod("Create", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(element, null);
        return element;
    }

    protected static PlayerData Player => DataCenter.Instance.PlayerData;

    protected static T Panel<T>() where T : UIBoxBase => UIManager.Instance.GetUIPage<T>();

    protected static T Show<T>(object data = null) where T : UIBoxBase => UIManager.Instance.ShowPanel<T>(data);

    protected static bool IsShown<T>() where T : UIBoxBase => Panel<T>() != null && Panel<T>().gameObject.activeSelf;

    protected static GameObject Find(string path) => UIManager.Instance.UIRoot.Find(path).gameObject;

    protected static void Click(string path) => Engine.Click(Find(path));

    protected static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    protected static bool Saw(string line) => Engine.Lines.Contains(line);

    /// <summary>
    /// Starts level 1 the way a level click does and runs until the hero has landed.
    /// </summary>
    protected static ZhuzhuXia StartRun(bool endless = false)
    {
        if (endless) GameStateManager.Instance.ChangeGS<GSEndless>();
        else GameStateManager.Instance.ChangeGS<GSGame>();
        Engine.Run(1.5f);
        return (ZhuzhuXia)RoleService.Instance.GetRunningRole();
    }
}
