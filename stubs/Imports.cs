// Stand-in for namespaces the game only imports (DOTween, UnityEngine.Rendering/Profiling/Events): one harmless type each so `using` resolves.
namespace DG.Tweening
{
    public enum Ease { Linear }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Profiling
{
    public static class Profiler { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
