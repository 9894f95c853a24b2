/*
 * Wraps a schematic pin and derives its hot spot, the point one pin length away from its location
 * along its orientation. Each property reads the underlying pin again on every access.
 */
using rt_basic;
using Rt_Schematic;

namespace FPGA.PinMapper.Helpers.Sch
{
    internal class SchPin
    {
        private readonly ISch_Pin pin;

        public SchPin(ISch_Pin pin)
        {
            this.pin = pin;
        }

        public int X => pin.GetState_Location().X;
        public int Y => pin.GetState_Location().Y;

        public TRotationBy90 Orientation => pin.GetState_Orientation();

        public int Length => pin.GetState_PinLength();

        public TLocation HotSpot
        {
            get
            {
                // eRotate90 adds the length to Y, eRotate180 subtracts it from X, eRotate270
                // subtracts it from Y, and any other value adds it to X. For example, a pin at
                // (100, 50) with length 30 and eRotate180 gives (70, 50).
                switch (Orientation)
                {
                    case TRotationBy90.eRotate90:
                        return new TLocation {X = X, Y = Y + Length};
                    case TRotationBy90.eRotate180:
                        return new TLocation {X = X - Length, Y = Y};
                    case TRotationBy90.eRotate270:
                        return new TLocation {X = X, Y = Y - Length};
                    default:
                        return new TLocation {X = X + Length, Y = Y};
                }
            }
        }
    }
}
