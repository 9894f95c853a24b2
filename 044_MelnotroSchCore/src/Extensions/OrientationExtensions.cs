using System;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Rt_Schematic;

namespace Melnotro.Sch.Core.Extensions
{
    /// <summary>
    /// Sides of schematic objects: the side a rotation points to, and the opposite side.
    /// </summary>
    public static class OrientationExtensions
    {
        public static void Deconstruct<T1, T2>(this Tuple<T1, T2> tuple, out T1 item1, out T2 item2)
        {
            item1 = tuple.Item1;
            item2 = tuple.Item2;
        }

        public static TLeftRightSide Convert(this TRotationBy90 rotation) => GeometryUtils.Convert(rotation);

        public static TLeftRightSide Opposite(this TLeftRightSide side) => side.GetOppositeSide();
    }
}
