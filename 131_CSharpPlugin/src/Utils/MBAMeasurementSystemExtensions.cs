/*
 * Short unit label per measurement system: metric shows "mm" and imperial shows "mil"; anything
 * else gives "Unknown".
 */
using System;
using RT_MBA.Types;

namespace CSharpPlugin.Utils
{
    public static class MBAMeasurementSystemExtensions
    {
		public static String ToFriendlyString(this TMBAMeasurementSystem me)
		{
			switch (me)
			{
				case TMBAMeasurementSystem.MBA_MEASUREMENT_METRIC:
					return "mm";
				case TMBAMeasurementSystem.MBA_MEASUREMENT_IMPERIAL:
					return "mil";
				default:
					return "Unknown";
			}
		}
    }
}
