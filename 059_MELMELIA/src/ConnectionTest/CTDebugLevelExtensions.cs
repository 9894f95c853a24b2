/*
 * Helpers for CTDebugLevel, which packs a verbosity level together with the flag bits named by
 * AllFlags. Verbosity clears the flag bits, Modify replaces only the parts given as non-null
 * arguments, and Pack wraps the raw bits in an IntValue.
 */
using MELMELIA.Common.XJInteger;

namespace MELMELIA.ConnectionTest
{
	public static class CTDebugLevelExtensions
	{
		public static CTDebugLevel Verbosity(this CTDebugLevel value)
		{
			return value & ~CTDebugLevel.AllFlags;
		}

		/// <summary>
		/// Returns a copy of this value, modified appropriately for the specified parameters.
		/// </summary>
		public static CTDebugLevel Modify(this CTDebugLevel existingValue, CTDebugLevel? verbosity = null, bool? suppressProgressOutput = null, bool? reduceTestFixtureData = null)
		{
			CTDebugLevel newValue = existingValue;

			if (verbosity.HasValue)
			{
				// Clears the old verbosity while keeping the flags, then ORs in the new verbosity.
				newValue &= CTDebugLevel.AllFlags;
				newValue |= verbosity.Value;
			}

			if (suppressProgressOutput.HasValue)
			{
				if (suppressProgressOutput.Value)
					newValue |= CTDebugLevel.SuppressProgressOutput;
				else
					newValue &= ~CTDebugLevel.SuppressProgressOutput;
			}

			if (reduceTestFixtureData.HasValue)
			{
				if (reduceTestFixtureData.Value)
					newValue |= CTDebugLevel.ReduceTestFixtureData;
				else
					newValue &= ~CTDebugLevel.ReduceTestFixtureData;
			}

			return newValue;
		}

		public static IntValue Pack(this CTDebugLevel value)
		{
			// The whole value goes through uint unchanged, so flag bits are packed as well.
			return new IntValue((uint)value);
		}
	}
}
