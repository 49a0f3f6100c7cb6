// Stand-in for DOTween's Ease types and easing equations (DG.Tweening): the eases the game names, and OutQuad, DOTween's default.
using System;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, OutQuad }

    internal static class EaseManager
    {
        // Eased progress for linear progress x in 0..1.
        internal static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.OutQuad: return 1f - (1 - x) * (1 - x);
                default: return x;
            }
        }
    }
}
