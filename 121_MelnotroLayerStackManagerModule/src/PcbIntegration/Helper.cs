// using RT_PCB = Melnotro.PCB.Basic; (host interop namespace of this name is the global one)
using System;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// Extension methods and shortcut properties for access to DXP RemoteTypes with
    /// names that are not self-descriptive and are easily confused iuf you use them constantly.
    /// 
    static class Helper
    {
        public static string ToPCBString(this Guid id)
        {
            // "B" format wraps the GUID in braces and the result is upper-cased, e.g. {0A1B...}.
            return id.ToString("B").ToUpperInvariant();
        }

        public static Guid ToGuid(this string s)
        {
			Guid result;
			if (!Guid.TryParse(s, out result))
				throw new Exception("Invalid GUID string: " + s);

			return result;
        }

        public static int ToPCBCoords(this Melnotro.Data.Dimensional.LengthValue lengthValue)
        {
            // 1 Mil = 10000 Coords
            return EDP.Utils.MilsToCoord(lengthValue.ConvertTo(Melnotro.Data.Dimensional.LengthUnit.Mil).Value);
        }

        /// <summary>
        /// Integer division truncates toward zero, so with the default 10, 1234 becomes 1230 and
        /// -1234 becomes -1230.
        /// </summary>
        public static int RoundPCBCoords(this int coordValue, int tolerance = 10)
        {
            return (coordValue / tolerance) * tolerance;
        }

        public static void Swap<T>(ref T x, ref T y)
        {
            T t = y;
            y = x;
            x = t;
        }

        /// <summary>
        /// Maps each layer to the one at the same distance from the opposite end; with 6 layers,
        /// index 1 becomes 4. Stacks with fewer than 4 conductive layers are left unchanged and the
        /// method returns false. The start and stop layers must be in the list, because IndexOf
        /// returns -1 for a missing layer.
        /// </summary>
        public static bool MirrorLayers<TLayer>(System.Collections.Generic.IList<TLayer> conductiveLayers, ref TLayer startLayer, ref TLayer stopLayer) where TLayer: ILayerData
        {
            if (conductiveLayers.Count < 4)
            {
                return false;
            }

            int startLayerIndex = conductiveLayers.IndexOf(startLayer);
            int stopLayerIndex = conductiveLayers.IndexOf(stopLayer);
            startLayerIndex = (conductiveLayers.Count - 1) - startLayerIndex;
            stopLayerIndex = (conductiveLayers.Count - 1) - stopLayerIndex;
            startLayer = conductiveLayers[startLayerIndex];
            stopLayer = conductiveLayers[stopLayerIndex];
            return true;
        }
    }
}
