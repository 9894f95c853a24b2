/*
 * Extension helpers for quarter-turn orientations and parameter types. Each rotation adds or
 * subtracts the rotateBy step, or reflects the value against 4, and then wraps the result back
 * into the eRotate0 to eRotate270 range by 4.
 */
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Extensions
{
    /// <summary>
    /// Rotates TRotationBy90 using modulo 4 of sum of value and the rotation
    /// </summary>
    public static class EnumsExtensions
    {
        public static TRotationBy90 RotateLeft(this TRotationBy90 orientation, TRotationBy90 rotateBy = TRotationBy90.eRotate90)
        {
            // A sum that passes eRotate270 wraps back by 4, so the result stays in range as long
            // as both inputs are in range.
            var result = orientation + (int)rotateBy;
            if (result > TRotationBy90.eRotate270)
            {
                result -= 4;
            }

            return result;
        }

        public static TRotationBy90 RotateRight(this TRotationBy90 orientation, TRotationBy90 rotateBy = TRotationBy90.eRotate90)
        {
            // A difference below eRotate0 wraps forward by 4, which mirrors the handling in
            // RotateLeft.
            var result = orientation - (int)rotateBy;
            if (result < TRotationBy90.eRotate0)
            {
                result += 4;
            }

            return result;
        }

        public static TRotationBy90 Mirror(this TRotationBy90 orientation)
        {
            // The value is reflected as 4 minus the orientation, and only the eRotate0 input
            // overshoots and needs the wrap back by 4.
            var result = (TRotationBy90)(4 - (int)orientation);
            if (result > TRotationBy90.eRotate270)
            {
                result -= 4;
            }

            return result;
        }

        public static bool IsInRange(this TParameterType parameterType)
        {
            // True for every parameter type declared at or before eParameterType_Float in the
            // enum's underlying order.
            return parameterType <= TParameterType.eParameterType_Float;
        }
    }
}
