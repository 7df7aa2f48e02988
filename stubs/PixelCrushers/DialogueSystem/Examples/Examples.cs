// Stand-in for the Pixel Crushers Dialogue System's Examples namespace, not that library.
// Its only caller imports the namespace and uses none of its types.
namespace PixelCrushers.DialogueSystem.Examples
{
    public static class ExamplesNamespace { }
}
