/*
 * Names mate types for display: Full is shown as "Auto", and any type without a case gives
 * "Unknown".
 */
using System;
using CSharpPlugin.Parts.Matings;

namespace CSharpPlugin.Utils
{
    public static class MBAMateTypeExtensions
    {
		public static String ToFriendlyString(this MatingPair.MateType me)
		{
			switch (me)
			{
				case MatingPair.MateType.Full:
					return "Auto";
				case MatingPair.MateType.Plane:
					return "Plane-to-Plane";
				case MatingPair.MateType.Axis:
					return "Axis-to-Axis";
				default:
					return "Unknown";
			}
		}
    }
}
