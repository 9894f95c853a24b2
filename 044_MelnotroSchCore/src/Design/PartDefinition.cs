/*
 * Converts a pin's offset, stored relative to its part, into a sheet position for one placement of
 * that part, given a rotation, an origin and a mirror flag.
 */
namespace Melnotro.Sch.Core.Design
{
    public class PartDefinition : Part
    {
        #region Constructors

        public PartDefinition(Layer2Id id,
            RT_SchDataModel.ISchDataComponent schData, 
            System.Collections.Generic.List<Pin> list)
            : base(id, schData, list)
        {

        }

        #endregion

        #region Public

        /// <summary>
        /// The pin offset is rotated about the part origin, shifted by location, and then, if
        /// mirrored, reflected across the vertical line x = location.X. For example, pin (10,0)
        /// with Rotated90 becomes (0,10), and location (100,200) gives (100,210). With Rotated0 and
        /// mirroring it gives (110,200) and then (90,200).
        /// </summary>
        public Point GetLocation(PinBase pin, Point location, Rt_Schematic.TRotationBy90 orientation , bool isMirrored)
        {
            int x = pin.Location.X;
            int y = pin.Location.Y;
            switch (orientation)
            {
                case Rt_Schematic.TRotationBy90.Rotated90:
                    int tmpX = x;
                    x = -y;
                    y = tmpX;
                    break;
                case Rt_Schematic.TRotationBy90.Rotated270:
                    int xTemp = x;
                    x = y;
                    y = -xTemp;
                    break;
                case Rt_Schematic.TRotationBy90.Rotated180:
                    x = -x;
                    y = -y;
                    break;
                case Rt_Schematic.TRotationBy90.Rotated0:
                default:
                    break;
            }
            x += location.X;
            y += location.Y;

            // Mirroring runs after rotation and translation, so it flips the already rotated
            // offset and leaves Y unchanged.
            if (isMirrored)
            {
                x = location.X - (x - location.X);
            }
            return new Point(x, y);
        }

        #endregion
    }
}
