/*
 * Computes prices for a production run. For each component that has a catalog item, each part
 * choice's price breaks give an order quantity and unit price for the run. The price is converted
 * to the target currency when possible. Unit price, order quantity, subtotal and per-board
 * subtotal are then written under that part choice's index. Settings are fixed when the Quantity
 * factory builds the transform, and the schema is changed in place.
 */
using System;
using System.Linq;

using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
	public sealed class PriceTransform : IBomSchemaTransform
	{
		#region Factory Methods
		public static IBomSchemaTransform Quantity(int quantity, string currency,
			bool autoSupplierQuantity, ConvertCurrency convertCurrency = null)
		{
			return new PriceTransform(quantity, currency, autoSupplierQuantity, convertCurrency);
		}
		#endregion

		#region Ctor
		PriceTransform(int productionQuantity, string currency,
			bool autoSupplierQuantity, ConvertCurrency convertCurrency)
		{
			this.productionQuantity = productionQuantity;
			this.currency = currency;
			this.autoSupplierQuantity = autoSupplierQuantity;
			this.convertCurrency = convertCurrency;
		}
		#endregion

		#region IBomDataTransform
		public IBomSchema TransformSchema(IBomSchema schema)
		{
			foreach(var component in schema.Components)
			{
				if (component .CatalogItem == null)
					continue;

				// The index is raised before each part choice, so the first one writes at 0; when
				// the component has "DigiKeyPartNumber" the start is -2 and the first one writes
				// at -1. Choices with no usable price still raise the index, keeping it in step
				// with the list position.
				int index = -1;
				if (component.Parameters.Contains("DigiKeyPartNumber"))
					index -= 1;

				// Per-board quantity times boards: 3 per board × 100 boards gives 300. A total of
				// zero or less writes nothing for the component.
				var quantity = component.Quantity * productionQuantity;
				if (quantity > 0)
				{
					foreach (var partChoice in component.CatalogItem.PartChoices)
					{
						index += 1;
						int orderQuantity;
						double unitPrice;
						if (autoSupplierQuantity)
							this.CalculatePriceAndQuantity_Auto(partChoice, quantity, out unitPrice, out orderQuantity);
						else
							this.CalculatePriceAndQuantity(partChoice, quantity, out unitPrice, out orderQuantity);

						// NaN means no price break applied; a zero price also writes nothing.
						if (!double.IsNaN(unitPrice) && unitPrice > 0)
						{
							// convert currency
							if (!string.IsNullOrWhiteSpace(currency) && !string.IsNullOrWhiteSpace(partChoice.Currency) &&
								!currency.Equals(partChoice.Currency, StringComparison.OrdinalIgnoreCase))
							{
								// The currency parameter changes only when conversion succeeds; on
								// failure the unit price is still written, but in the part
								// choice's own currency.
								if (TryConvertCurrency(ref unitPrice, partChoice.Currency, currency))
									SetBomParameter(component, ParameterName.Supplier.Currency(index), currency);
							}
							SetBomParameter(component, ParameterName.Supplier.UnitPrice(index), unitPrice.AsMoney());
							SetBomParameter(component, ParameterName.Supplier.OrderQuantity(index), orderQuantity);
							// Subtotal uses the order quantity, which can exceed need, while the
							// per-board subtotal uses the component's own quantity.
							SetBomParameter(component, ParameterName.Supplier.Subtotal(index), (unitPrice * orderQuantity).AsMoney());
							SetBomParameter(component, ParameterName.Supplier.SubtotalPerBoard(index), (unitPrice * component.Quantity).AsMoney());
						}
					}
				}
			}

			return schema;
		}

		void CalculatePriceAndQuantity(IBomPartChoice partChoice, int totalQuantity,
										out double unitPrice, out int quantity)
		{
			var price = partChoice.PriceBreak.LastOrDefault(p => p.Quantity <= totalQuantity);
			if (price != null)
			{
				unitPrice = price.UnitPrice;
				quantity = totalQuantity;
			}
			else
			{
				unitPrice = double.NaN;
				quantity = 0;
			}
		}

		void CalculatePriceAndQuantity_Auto(IBomPartChoice partChoice, int totalQuantity,
											out double unitPrice, out int quantity)
		{
			unitPrice = double.NaN;
			quantity = 0;
			var priceBreaks = partChoice.PriceBreak;
			for (int index = 0; index < priceBreaks.Count; index += 1)
			{
				if (priceBreaks[index].Quantity > totalQuantity && quantity > 0)
					break;
				else
				{
					// Below the first break, the order is raised to that break's minimum: total 5
					// with a first break of 10 orders 10.
					quantity = quantity == 0 && priceBreaks[index].Quantity > totalQuantity ? priceBreaks[index].Quantity : totalQuantity;
					unitPrice = priceBreaks[index].UnitPrice;
				}
				if (index + 1 < priceBreaks.Count && priceBreaks[index].Quantity < totalQuantity &&
					priceBreaks[index + 1].Quantity > totalQuantity)
				{
					var priceQuantity = priceBreaks[index + 1].Quantity;
					var price = priceBreaks[index + 1].UnitPrice;

					if (quantity * unitPrice > priceQuantity * price)
					{
						quantity = priceQuantity;
						unitPrice = price;
					}
				}
			}
		}

		/// <summary>
		/// Leaves the amount unchanged and returns false when there is no converter or the
		/// converter returns NaN.
		/// </summary>
		bool TryConvertCurrency(ref double amount, string fromCurrency, string toCurrency)
		{
			if (this.convertCurrency == null)
				return false;

			var converted = this.convertCurrency(amount, fromCurrency, toCurrency);
			if (double.IsNaN(converted))
				return false;

			amount = converted;
			return true;
		}

		void SetBomParameter<T>(IBomComponent component, string name, T value)
		{
			// The source comes from the catalog item's supply info; TransformSchema only reaches
			// here for components whose catalog item is not null.
			component.Parameters.SetParameter(name, value, component.CatalogItem.SupplyInfo.ParameterSource);
		}
		#endregion

		#region definition
		readonly int productionQuantity;
		readonly string currency;
		readonly bool autoSupplierQuantity;
		readonly ConvertCurrency convertCurrency;
		#endregion

		#region ConvertCurrency
		/// <summary>
		/// A NaN result is treated as a failed conversion.
		/// </summary>
		public delegate double ConvertCurrency(double amount, string fromCurrency, string toCurrency);
		#endregion
	}

}
