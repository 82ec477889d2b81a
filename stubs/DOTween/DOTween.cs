// Stand-in for DOTween's DOTween class (DG.Tweening): the game imports the namespace but calls none of its members; its tweens are its own UITweener ones.
namespace DG.Tweening
{
  public static class DOTween
  {
  }
}
