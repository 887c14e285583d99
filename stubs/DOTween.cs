// Stand-in for DOTween: GameManager names the namespace DG.Tweening and uses nothing in it.
namespace DG.Tweening { }
