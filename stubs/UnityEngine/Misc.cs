// Stand-in for the UnityEngine.Assertions and UnityEngine.UIElements namespaces (src only imports them, nothing of
// them is used); not the Unity engine.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}
