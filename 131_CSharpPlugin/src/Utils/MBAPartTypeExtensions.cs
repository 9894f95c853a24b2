/*
 * Display names for part types: PCB, MBA or STEP, otherwise "Unknown".
 */
using System;
using RT_MBA.Types;

namespace CSharpPlugin.Utils
{
    public static class MBAPartTypeExtensions
    {
		public static String ToFriendlyString(this TMBAPartType me)
		{
			switch (me)
			{
				case TMBAPartType.MBA_PART_PCB:
					return "PCB";
				case TMBAPartType.MBA_PART_MBA:
					return "MBA";
				case TMBAPartType.MBA_PART_STEP:
					return "STEP";
				default:
					return "Unknown";
			}
		}
    }
}
