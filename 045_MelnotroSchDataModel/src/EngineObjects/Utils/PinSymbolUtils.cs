/*
 * Computes the orientation, mirror flag and location of an IEEE symbol drawn on a pin, based on
 * the symbol kind and the pin's orientation. Location offsets are set for an unrotated pin and
 * then turned about the pin location by the pin's orientation.
 */
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class PinSymbolUtils
    {
        public static void SetState_SymbolOrientation(TIeeeSymbol symbol, TRotationBy90 pinOrientation, out TRotationBy90 symbolOrientation)
        {
            // By default, vertical pins (90 or 270 degrees) pass their orientation to the symbol,
            // and all others give 0 degrees.
            if (pinOrientation == TRotationBy90.e90Degrees || pinOrientation == TRotationBy90.e270Degrees)
            {
                symbolOrientation = pinOrientation;
            }
            else
            {
                symbolOrientation = TRotationBy90.e0Degrees;
            }

            // A dot on a 0-degree pin is turned to 90 degrees.
            if (symbol == TIeeeSymbol.eDot && pinOrientation == TRotationBy90.e0Degrees)
            {
                symbolOrientation = TRotationBy90.e90Degrees;
            }

            // These two symbols on a 90-degree pin use 180 degrees, overriding the default above.
            if ((symbol == TIeeeSymbol.eHiZBiDirectional || symbol == TIeeeSymbol.eOpenEmitterPullUp) &&
                (pinOrientation == TRotationBy90.e90Degrees))
            {
                symbolOrientation = TRotationBy90.e180Degrees;
            }
        }

        public static void SetState_SymbolMirror(TRotationBy90 pinOrientation, out bool symbolMirror)
        {
            // Pins at 180 or 270 degrees mirror the symbol.
            symbolMirror = pinOrientation == TRotationBy90.e180Degrees || pinOrientation == TRotationBy90.e270Degrees;
        }

        public static void SetState_SymbolLocation(
            TIeeeSymbolPosition symbolPosition, bool symbolMirror, TIeeeSymbol symbol, TRotationBy90 pinOrientation, TLocation pinLocation,
            out TLocation symbolLocation)
        {
            // Offsets in coordinate units. Several symbols reuse the same constant; for example,
            // the clock pulse uses symbolLocationY, which is 600000.
            int symbolLocationX = 300000;
            int symbolLocationY = 600000;
            int symbolLocationX2 = 400000;
            int symbolLocationY2 = 200000;
            int symbolLocationX3 = 400000;
            int symbolLocationY3 = 200000;
            int symbolLocationX4 = 1800000;
            int symbolLocationY4 = 400000;
            int symbolLocationX5 = 800000;
            int symbolLocationY5 = 600000;
            int symbolLocationX6 = 900000;
            int symbolLocationY6 = 400000;
            int symbolLocationX7 = 900000;
            int symbolLocationX8 = 1200000;
            int symbolLocationY8 = 600000;

            int x = 0;
            int y = 0;
            // Symbol kinds not listed keep a zero offset, so they sit on the pin location before
            // rotation.
            switch (symbol)
            {
                case TIeeeSymbol.eDot:
                    x = symbolLocationX;
                    y = 0;
                    break;
                case TIeeeSymbol.eRightLeftSignalFlow:
                    x = 0;
                    y = 0;
                    break;
                case TIeeeSymbol.eClockPulse:
                    x = symbolLocationY;
                    y = 0;
                    break;
                case TIeeeSymbol.eActiveLowInput:
                    x = -symbolLocationX2;
                    y = 0;
                    break;
                case TIeeeSymbol.eAnalogSignalIn:
                    x = -symbolLocationY2;
                    y = 0;
                    break;
                case TIeeeSymbol.eActiveLowOutput:
                case TIeeeSymbol.eOpenCollector:
                case TIeeeSymbol.eHiZ:
                case TIeeeSymbol.eHighCurrent:
                case TIeeeSymbol.ePulse:
                case TIeeeSymbol.eScheimit:
                case TIeeeSymbol.eOpenCollectorPullUp:
                    x = -symbolLocationX3;
                    y = 0;
                    break;
                case TIeeeSymbol.eOpenEmitter:
                    x = -symbolLocationY3;
                    y = 0;
                    break;
                case TIeeeSymbol.eOpenEmitterPullUp:
                    x = -symbolLocationX4;
                    y = -symbolLocationY4;
                    // For pins at 180 or 270 degrees the vertical offset is negated, placing the
                    // symbol on the other side.
                    if (pinOrientation == TRotationBy90.e180Degrees || pinOrientation == TRotationBy90.e270Degrees)
                    {
                        y = -y;
                    }
                    break;
                case TIeeeSymbol.eShiftLeft:
                    x = -symbolLocationX5;
                    y = 0;
                    break;
                case TIeeeSymbol.eDelay:
                    x = symbolLocationY5;
                    y = 0;
                    break;
                case TIeeeSymbol.eLowInputOutput:
                case TIeeeSymbol.eHiZBiDirectional:
                    x = symbolLocationX6;
                    y = symbolLocationY6;
                    if (pinOrientation == TRotationBy90.e180Degrees || pinOrientation == TRotationBy90.e270Degrees)
                    {
                        y = -y;
                    }
                    break;
                case TIeeeSymbol.ePostponedOutput:
                    x = symbolLocationX7;
                    y = 0;
                    break;
                case TIeeeSymbol.eOpenOutputUp:
                    x = symbolLocationX8;
                    y = 0;
                    break;
                case TIeeeSymbol.eLogicOne:
                    x = symbolLocationY8;
                    y = 0;
                    break;
            }
            // For example, a pin at (1000000, 500000) with eActiveLowInput gives (600000, 500000)
            // before rotation.
            symbolLocation = new TLocation() { X = pinLocation.X + x, Y = pinLocation.Y + y };
            // The offset point is rotated about the pin location by the pin's orientation.
            symbolLocation = GeometryUtils.RotateLocation(pinLocation, pinOrientation, symbolLocation);
        }
    }
}
