// Stand-in for the public EasingLerps script: EasingLerp for the Sine type, written from its
// callers. t runs from 0 to d; the result runs from b to b + c.
using System;

public static class EasingLerps
{
    public enum EasingLerpsType { Sine }
    public enum EasingInOutType { EaseIn, EaseOut, EaseInOut }

    public static float EasingLerp(EasingLerpsType type, EasingInOutType inOut, float t, float b, float c, float d)
    {
        double x = t / d;
        switch (inOut)
        {
            case EasingInOutType.EaseIn: return (float)(c * (1 - Math.Cos(x * Math.PI / 2)) + b);
            case EasingInOutType.EaseOut: return (float)(c * Math.Sin(x * Math.PI / 2) + b);
            default: return (float)(c * (1 - Math.Cos(x * Math.PI)) / 2 + b);
        }
    }
}
