// The host example: plays Unity's part for the game. It boots the engine stand-in, creates
// GameInterface and runs the commands read from standard input (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    static readonly Assembly Game = typeof(GameInterface).Assembly;

    static void Main()
    {
        // Invariant culture makes int.Parse and the ToString calls in Show read and print numbers
        // the same way on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        new GameObject("GameInterface").AddComponent<GameInterface>();
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                // Run returns false only for "quit". A failing command is reported, and reading
                // goes on with the next line.
                if (!Run(words)) break;
            }
            catch (Exception e)
            {
                // Invoke wraps what the called method throws in a TargetInvocationException; the
                // inner exception carries the real message.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        Application.Quit();
    }

    static bool Run(string[] words)
    {
        Transform ui = UIManager.Instance.UIRoot;
        switch (words[0])
        {
            case "wait": Engine.Run(ParseFloat(words[1])); break;
            case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Frame(); Engine.Frame(); break;
            case "screen": Console.Write(Engine.DumpUI(ui)); break;
            case "click":
                Transform t = ui.Find(words[1]);
                // The name is a path under the UI root, e.g. "Panel/Button". Inactive objects are
                // reported instead of clicked.
                if (t == null || !t.gameObject.activeInHierarchy) Console.WriteLine("no active object " + words[1]);
                else Engine.Click(t.gameObject);
                break;
            case "show":
                Type panel = FindType(words[1]);
                // Gift panels take their shop row the way the game's own callers pass it.
                object data = words.Length < 3 ? null : panel.Name.EndsWith("PackagePanel") ? (object)new PackagePaymentInfo { ShopID = int.Parse(words[2]) } : int.Parse(words[2]);
                typeof(UIManager).GetMethod("ShowPanel").MakeGenericMethod(panel).Invoke(UIManager.Instance, new[] { data, null });
                break;
            case "call":
                Type type = FindType(words[1]);
                // A generic method takes its type arguments first, by game type name.
                MethodInfo m = type.GetMethods().First(x => x.Name == words[2] && Fits(x, words.Length - 3 - x.GetGenericArguments().Length));
                // Example: "call T M Foo 5" with one type argument takes Foo as the type and 5 as
                // the first value, so first is 4.
                int typeArgCount = m.GetGenericArguments().Length, first = 3 + typeArgCount;
                if (typeArgCount > 0) m = m.MakeGenericMethod(words.Skip(3).Take(typeArgCount).Select(FindType).ToArray());
                if (PaidOnly(type, m))
                {
                    Console.WriteLine("refused: " + words[1] + "." + words[2] + " is the store's answer or its grant, and the host passes no purchase");
                    break;
                }
                // Parameters with no word left take their declared default.
                object[] args = m.GetParameters().Select((p, i) => i + first < words.Length ? Arg(words[i + first], p.ParameterType) : p.DefaultValue).ToArray();
                // Static methods need no target; instance methods use Target, which can give null.
                object result = m.Invoke(m.IsStatic ? null : Target(type), args);
                if (m.ReturnType != typeof(void)) Console.WriteLine(Show(result));
                break;
            case "get":
                object value = Target(FindType(words[1]));
                // The path walks members one by one, e.g. "PlayerData.GiftState". Private members
                // are included, and a property wins over a field of the same name.
                foreach (string member in words[2].Split('.'))
                {
                    Type vt = value.GetType();
                    const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                    PropertyInfo p = vt.GetProperty(member, all);
                    value = p != null ? p.GetValue(value) : vt.GetField(member, all).GetValue(value);
                }
                Console.WriteLine(Show(value));
                break;
            case "spawn":
                Transform item = SpawnManager.Instance.SpawnItem("Host", words[1], 1);
                if (item == null) { Console.WriteLine("no item " + words[1]); break; }
                item.position = new Vector3(ParseFloat(words[2]), ParseFloat(words[3]), ParseFloat(words[4]));
                break;
            case "element":
                // Usage is "element Type Prefab". The prefab comes from Resources/UI and is named
                // after it, so click paths can use that name.
                GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + words[2]), ui);
                go.name = words[2];
                Component element = go.GetComponent(FindType(words[1])) ?? go.AddComponent(FindType(words[1]));
                // Create is not public, so it is called through reflection.
                typeof(UIElement).GetMethod("Create", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(element, null);
                break;
            case "quit": return false;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
        return true;
    }

    /// <summary>
    /// The word count must lie between the required and the total parameter count. For example,
    /// (int a, int b = 0) fits 1 or 2 words.
    /// </summary>
    static bool Fits(MethodInfo m, int argc) => m.GetParameters().Count(p => !p.IsOptional) <= argc && m.GetParameters().Length >= argc;

    // The host passes no purchase: it refuses the store's callbacks and the grants they lead to
    // (the paid gift's items, the bought revive).
    static bool PaidOnly(Type type, MethodInfo m) =>
        typeof(IPurchase).IsAssignableFrom(type) && typeof(IPurchase).GetMethod(m.Name) != null
        || type == typeof(FirePackagePanel) && m.Name == nameof(FirePackagePanel.GameFinishPackageSendCoods)
        || type == typeof(ReBornPackPanel) && m.Name == nameof(ReBornPackPanel.BuyAction);

    static float ParseFloat(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Only the simple name is matched, so the first type with that name wins whatever its
    /// namespace.
    /// </summary>
    static Type FindType(string name) => Game.GetTypes().FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);

    /// <summary>The type's Instance, else its open panel, else its first object in the scene.</summary>
    static object Target(Type type)
    {
        PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        if (instance != null) return instance.GetValue(null);
        if (typeof(UIBoxBase).IsAssignableFrom(type))
            return typeof(UIManager).GetMethod("GetUIPage").MakeGenericMethod(type).Invoke(UIManager.Instance, null);
        return typeof(Component).IsAssignableFrom(type) ? UnityEngine.Object.FindObjectOfType(type) : null;
    }

    static object Arg(string s, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, s);
        // A path that is not found throws here.
        if (type == typeof(GameObject)) return UIManager.Instance.UIRoot.Find(s).gameObject;
        if (type == typeof(Transform)) return UIManager.Instance.UIRoot.Find(s);
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    static string Show(object v)
    {
        if (v == null) return "null";
        // Strings print as text although they are enumerable. Other collections print as [a, b],
        // with nested ones printed the same way.
        if (v is string || !(v is IEnumerable)) return v.ToString();
        return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Show)) + "]";
    }
}
