/*
 * Maps a library model type to its matching preview entity type.
 */
using System;
using LibraryMigrator.Engine;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
	internal static class EntityTypeFromModelTypeConvertor
	{
		public static EntityType Convert(ModelType type)
		{
			switch (type)
			{
				case ModelType.Symbol:
				  return EntityType.Symbol;
				case ModelType.Footprint:
          return EntityType.Footprint;
				case ModelType.Simulation:
          return EntityType.Simulation;
				default:
					// Any model type other than the three listed throws.
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}
	}
}
