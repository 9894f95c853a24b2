/*
 * Places a virtual parameter for a wire, centring the snap line's start on the wire's longest
 * segment and offsetting the label from that midpoint by the gap.
 */
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Extensions;
using Melnotro.Sch.DataModel.Objects;
using rt_basic;
using Rt_Schematic;
using Melnotro.Sch.Base;

namespace Melnotro.Sch.DataModel.EngineObjects.VirtualParameters
{
    internal class SchWireVirtualParameter : SchVirtualParameter
    {
        protected SchWireVirtualParameter(SchBasicContainer owner, SchDataVirtualParameter dataObject)
            : base(owner, dataObject) { }

        public static SchVirtualParameter Create(SchBasicContainer container, string text, uint color)
        {
            // Builds a new data object for the wire parameter type, then applies the text and
            // colour on top of the defaults.
            var p = new SchWireVirtualParameter(container, new SchDataVirtualParameter(null, TObjectId.eWireVirtualParameterObject));
            p.Init(text, color);
            return p;
        }

        protected override TLocation GetBeginSnapPoint()
        {
            var longestSegment = (Owner as SchWire).FindLongestSegment();
            return GeomUtils.CalculateCenter(longestSegment.Item1, longestSegment.Item2);
        }

        protected override TLocation GetLocation()
        {
            // For a vertical segment, the label sits to the left by its width plus the gap. For a
            // horizontal one, it is shifted in Y by the gap.
            var longestSegment = (Owner as SchWire).FindLongestSegment();
            var res = GeomUtils.CalculateCenter(longestSegment.Item1, longestSegment.Item2);

            if (longestSegment.Item1.X == longestSegment.Item2.X)
            {
                res.X -= TextLabel.GetState_XSize() + GapSize;
            }
            else if (longestSegment.Item1.Y == longestSegment.Item2.Y)
            {
                res.Y += GapSize;
            }
            else
            {
                // On a diagonal, direction is true when X and Y both increase or both decrease
                // along the segment. For (0,0)-(100,100), the midpoint (50,50) becomes X = 50 -
                // gap - width and Y = 50 + gap - height.
                var direction = longestSegment.Item1.X < longestSegment.Item2.X;
                if (longestSegment.Item1.Y > longestSegment.Item2.Y)
                {
                    direction = !direction;
                }
                res.X += direction ? -GapSize - TextLabel.GetState_XSize() : GapSize;
                res.Y += GapSize - TextLabel.GetState_YSize();
            }            
            return res;
        }
    }
}
