// Stand-in for UnityEngine.Assertions and the UnityEngine.UIElements namespace (nothing of it is used); not the
// Unity engine.
namespace UnityEngine.Assertions
{
    public class AssertionException : System.Exception { public AssertionException(string message) : base(message) { } }

    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) throw new AssertionException(message ?? "Value was False"); }
        public static void IsNotNull(object value, string message = null)
        {
            if (value == null || (value is Object o && o == null)) throw new AssertionException(message ?? "Value was Null");
        }
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}
