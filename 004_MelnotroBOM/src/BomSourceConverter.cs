/*
 * Maps each BomParameterSource member to the BomColumnSource member with the same name.
 */
using System;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM
{
	public static class BomSourceConverter
	{
		public static BomColumnSource ConvertToColumnSource(this BomParameterSource parameterSource)
		{
			switch (parameterSource)
			{
				case BomParameterSource.PCB:
					return BomColumnSource.PCB;
				case BomParameterSource.Database:
					return BomColumnSource.Database;
				case BomParameterSource.Server:
					return BomColumnSource.Server;
				case BomParameterSource.Document:
					return BomColumnSource.Document;
				case BomParameterSource.Cloud:
					return BomColumnSource.Cloud;
				case BomParameterSource.Schematic:
					return BomColumnSource.Schematic;
				case BomParameterSource.Custom:
					return BomColumnSource.Custom;
				case BomParameterSource.BOM:
					return BomColumnSource.BOM;
				// Any value outside the eight listed members, such as an integer cast to the enum,
				// throws ArgumentOutOfRangeException.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
