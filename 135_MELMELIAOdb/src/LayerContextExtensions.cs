/*
 * Converts a layer context between text and enum: only exact "BOARD" and "MISC" match, anything
 * else gives None, which is written back as empty text.
 */
using System;

namespace MELMELIA.Odb
{
	internal static class LayerContextExtensions
	{
		public static LayerContext Parse(string value)
		{
			switch (value)
			{
				case "BOARD": return LayerContext.Board;
				case "MISC": return LayerContext.Misc;
				default: return LayerContext.None;
			}
		}

		public static string ToOutputString(this LayerContext context)
		{
			return context == LayerContext.None ? "" : context.ToString().ToUpperInvariant();
		}
	}
}
