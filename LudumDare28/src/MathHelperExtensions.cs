/*
 * Interpolates between two angles in degrees, taking the shorter way round the circle.
 */
namespace LudumDare28
{
    class MathHelperExtensions
    {
        public static float LerpDegrees(float start, float end, float amount)
        {
            float difference = System.Math.Abs(end - start);
            // Example: 350 to 10 at 0.75 lifts end to 370, giving 365, which wraps to 5.
            if (difference > 180)
            {
                if (end > start)
                {
                    start += 360;
                }
                else
                {
                    end += 360;
                }
            }
            float ret = (start + (end - start) * amount);
            float rangeZero = 360;
            if (ret >= 0 && ret <= 360)
                return ret;
            return (ret % rangeZero);
        }
    }
}
