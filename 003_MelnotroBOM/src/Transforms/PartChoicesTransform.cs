/*
 * Writes a part choice's manufacturer and supplier fields into a component's parameters under
 * names numbered by a supplier index, each with the source the caller gives. Instances come only
 * from Default, which returns a new one on every read.
 */
using Melnotro.BOM;
using Melnotro.BOM.IntLibs;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
	public sealed class PartChoicesTransform : IBomSchemaTransform
	{
		#region Ctor
		private PartChoicesTransform()
		{ }

		public static IBomSchemaTransform Default
		{ get { return new PartChoicesTransform(); } }
		#endregion

		#region Implementation
		/// <summary>
		/// Generic so each value keeps its own static type when it reaches SetParameter.
		/// </summary>
		void SetBomParameter<T>(IBomParameterDictionary parameters, string name, T value, BomParameterSource source)
		{
			parameters.SetParameter(name, value, source);
		}

		/// <summary>
		/// Writes nine parameters for the index: four manufacturer and five supplier values. Unit
		/// price, order quantity and subtotals are not written here; PriceTransform writes them
		/// under the same index scheme.
		/// </summary>
		void ExportToBomParameters(IBomParameterDictionary parameters, IBomPartChoice partChoice, int supplierIndex, BomParameterSource source)
		{
			SetBomParameter(parameters, ParameterName.Manufacturer.Name(supplierIndex), partChoice.Manufacturer, source);
			SetBomParameter(parameters, ParameterName.Manufacturer.PartNumber(supplierIndex), partChoice.ManufacturerPartNo, source);
			SetBomParameter(parameters, ParameterName.Manufacturer.Lifecycle(supplierIndex), partChoice.LifecycleStatus, source);
			SetBomParameter(parameters, ParameterName.Manufacturer.Packaging(supplierIndex), partChoice.ManufacturerPackaging, source);

			SetBomParameter(parameters, ParameterName.Supplier.Name(supplierIndex), partChoice.Supplier, source);
			SetBomParameter(parameters, ParameterName.Supplier.PartNumber(supplierIndex), partChoice.SupplierPartNo, source);
			SetBomParameter(parameters, ParameterName.Supplier.Currency(supplierIndex), partChoice.Currency, source);
			SetBomParameter(parameters, ParameterName.Supplier.Stock(supplierIndex), partChoice.AvailableQuantity, source);
			SetBomParameter(parameters, ParameterName.Supplier.Packaging(supplierIndex), partChoice.SupplierPackaging, source);
		}
		#endregion
	}
}
