/*
 * Rebuilds the schema's parameter definition list from the parameters found on its components,
 * plus fixed general definitions and per-index manufacturer and supplier definitions. Everything
 * is gathered in one dictionary keyed by name regardless of case, so each name ends up as a single
 * definition. The result is sorted with NaturalStringComparer and assigned back to the same
 * schema, which is then returned. Subclasses can change the fixed sets by overriding the two
 * virtual Add methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
	public class ParameterDefinitionsTransform : IBomSchemaTransform
	{
		#region Static
		/// <summary>
		/// Each read returns a new instance; the protected constructor leaves subclasses as the
		/// only other way to create one.
		/// </summary>
		internal static IBomSchemaTransform Default
		{
			get { return new ParameterDefinitionsTransform(); }
		}
		#endregion

		#region ctor
		protected ParameterDefinitionsTransform() { }
		#endregion

		#region IBomDataTransform
		public IBomSchema TransformSchema(IBomSchema schema)
		{
			// Sorting runs after every definition has been collected, so the assigned order does
			// not depend on component order.
			schema.ParameterDefinitions
				.Assign(
					GetParameterDefinitions(schema)
					.OrderBy(definition => definition.Name, NaturalStringComparer.Default)
				);
			return schema;
		}
		#endregion

		#region Implementation
		private IEnumerable<IBomParameterDefinition> GetParameterDefinitions(IBomSchema schema)
		{
			// Ignoring case merges names such as "quantity" and "Quantity" into one key.
			var definitions = new Dictionary<string, IBomParameterDefinition>(StringComparer.OrdinalIgnoreCase);
			foreach (var component in schema.Components)
			{
				foreach (var parameter in component.Parameters)
				{
					// A definition is created for every parameter on every component, even
					// repeated names; the dictionary reduces them to one per name, and
					// AddDefinition decides which entry is kept.
					var definition = schema.Factory.CreateParameterDefinition(parameter.Name, parameter.Type, parameter.Source, parameter.IsSystem);
					definitions.AddDefinition(definition);
				}
			}

			// These run after the component pass, so a name already found on components, such as
			// "Quantity", is passed to AddDefinition again with the fixed type and source given
			// here.
			AddGeneralParameterDefinitions(definitions);
			// Must run after the component pass, because its loop looks for supplier names already
			// present in the dictionary.
			AddSolutionParameterDefinitions(definitions);

			return definitions.Values;
		}

		protected virtual void AddGeneralParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions)
		{
			definitions.AddDefinition("Quantity", BomParameterType.Int, BomParameterSource.System);
			// The designator definitions get a natural value comparer; the null leaves the source
			// argument unset.
			definitions.AddDefinition("LogicalDesignator", BomParameterType.String, null, BomParameterStrValueComparer.Natural);
			definitions.AddDefinition("Designator", BomParameterType.String, null, BomParameterStrValueComparer.Natural);
			definitions.AddDefinition("PartType", BomParameterType.String);
			definitions.AddDefinition("LibRef", BomParameterType.String);
			definitions.AddDefinition("DesignItemId", BomParameterType.String);
			definitions.AddDefinition("SourceLibraryName", BomParameterType.String);
			definitions.AddDefinition("Description", BomParameterType.String);
			definitions.AddDefinition("PhysicalPath", BomParameterType.String);
			definitions.AddDefinition("UniqueId", BomParameterType.String);
			definitions.AddDefinition("UniqueIdName", BomParameterType.String);
			definitions.AddDefinition("UniqueIdPath", BomParameterType.String);
			definitions.AddDefinition("Comment", BomParameterType.String);
			definitions.AddDefinition("Document", BomParameterType.String);
			definitions.AddDefinition("Project", BomParameterType.String);
			definitions.AddDefinition("Variant", BomParameterType.String, BomParameterSource.System);
			definitions.AddDefinition("Footprint", BomParameterType.String);
		}

		protected virtual void AddSolutionParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions)
		{
			// The loop continues while a supplier name for the index is already present. Example:
			// if components carry supplier names for indices 0 and 1 but not 2, indices 0 and 1
			// get full sets and the loop stops at 2; a supplier at index 3 after a gap at 2 is not
			// reached. Each pass adds the name only for the current index, so it never extends the
			// loop itself.
			for (int index = 0; definitions.ContainsKey(ParameterName.Supplier.Name(index)); index++)
			{
				AddManufacturerParameterDefinitions(definitions, index);
				AddSupplierParameterDefinitions(definitions, index);
			}
		}

		protected void AddManufacturerParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions, int index)
		{
			// Every manufacturer and supplier definition uses the SupplierPartChoice source.
			const BomParameterSource supplierPartChoice = BomParameterSource.SupplierPartChoice;
			definitions.AddDefinition(ParameterName.Manufacturer.Name(index), BomParameterType.String, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Manufacturer.PartNumber(index), BomParameterType.String, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Manufacturer.Lifecycle(index), BomParameterType.String, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Manufacturer.Packaging(index), BomParameterType.String, supplierPartChoice);
		}

		protected void AddSupplierParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions, int index)
		{
			const BomParameterSource supplierPartChoice = BomParameterSource.SupplierPartChoice;
			definitions.AddDefinition(ParameterName.Supplier.Name(index), BomParameterType.String, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.PartNumber(index), BomParameterType.String, supplierPartChoice);
			// Stock and order quantity are integers, the price fields are money, and the rest are
			// strings.
			definitions.AddDefinition(ParameterName.Supplier.Stock(index), BomParameterType.Int, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.OrderQuantity(index), BomParameterType.Int, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.UnitPrice(index), BomParameterType.Money, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.Subtotal(index), BomParameterType.Money, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.SubtotalPerBoard(index), BomParameterType.Money, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.Currency(index), BomParameterType.String, supplierPartChoice);
			definitions.AddDefinition(ParameterName.Supplier.Packaging(index), BomParameterType.String, supplierPartChoice);
		}
		#endregion
	}
}
