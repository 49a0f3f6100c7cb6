// Stand-in for DOTween's Ease types and easing equations (DG.Tweening).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InBack, OutBack, InOutBack
    }

    internal static class EaseManager
    {
        private const float Overshoot = 1.70158f;

        // Eased progress for linear progress x in 0..1.
        internal static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * x) - 1f) / 2f;
                case Ease.InQuad: return In(x, 2);
                case Ease.OutQuad: case Ease.Unset: return Out(x, 2);
                case Ease.InOutQuad: return InOut(x, 2);
                case Ease.InCubic: return In(x, 3);
                case Ease.OutCubic: return Out(x, 3);
                case Ease.InOutCubic: return InOut(x, 3);
                case Ease.InQuart: return In(x, 4);
                case Ease.OutQuart: return Out(x, 4);
                case Ease.InOutQuart: return InOut(x, 4);
                case Ease.InQuint: return In(x, 5);
                case Ease.OutQuint: return Out(x, 5);
                case Ease.InOutQuint: return InOut(x, 5);
                case Ease.InBack: return (Overshoot + 1) * x * x * x - Overshoot * x * x;
                case Ease.OutBack: { float y = x - 1; return 1 + (Overshoot + 1) * y * y * y + Overshoot * y * y; }
                case Ease.InOutBack:
                    {
                        float c = Overshoot * 1.525f;
                        return x < 0.5f ? (4 * x * x * ((c + 1) * 2 * x - c)) / 2 : ((2 * x - 2) * (2 * x - 2) * ((c + 1) * (2 * x - 2) + c) + 2) / 2;
                    }
                default: return x;
            }
        }

        private static float In(float x, int p) { return (float)Math.Pow(x, p); }
        private static float Out(float x, int p) { return 1f - (float)Math.Pow(1 - x, p); }
        private static float InOut(float x, int p) { return x < 0.5f ? (float)Math.Pow(2, p - 1) * (float)Math.Pow(x, p) : 1f - (float)Math.Pow(-2 * x + 2, p) / 2; }

    }
}
