// Stand-in for DOTween (DG.Tweening), not that library. Its only caller imports the namespace.
namespace DG.Tweening
{
    public static class DOTween { }
}
