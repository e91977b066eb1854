// Stand-in for DOTween (DG.Tweening), the tween library: DOLocalMove ends the move at once, where the
// library would spread it over the frames of its duration.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            target.localPosition = endValue;
        }
    }
}
