/*
 * Builds a component that stands for an original component with another catalog item. The
 * constructor passes 0 as the base's third argument, links the original as Parent and copies a
 * fixed set of the original's parameters, so the new component shares the original's designators,
 * quantity and status.
 */
using System;
using System.Collections.Generic;

using Melnotro.BOM;
using Melnotro.BOM.Catalog;

namespace Melnotro.BOM.Schema
{
	/// <summary>
	/// Component that represent part choice as alternative component for an BOM component
	/// </summary>
	internal sealed class BomAlternativeComponent : BomComponent
	{
		#region Ctor
		public BomAlternativeComponent(IBomSchema schema, IBomCatalogItem alternativeCatalogItem,
										IBomComponent originalComponent)
			: base(schema, alternativeCatalogItem, 0)
		{
			this.Parent = originalComponent;
			this.ImportParameters(originalComponent);
		}
		#endregion

		#region helper
		/// <summary>
		/// Only these six names are copied, and only if the original has them.
		/// </summary>
		void ImportParameters(IBomComponent originalComponent)
		{
			var paramNames = new List<string>
			{
				"Alternative Group Name",
				"Designator",
				"LogicalDesignator",
				"Index",
				"Quantity",
				"Status"
			};

			ImportParameters(originalComponent, paramNames);
		}

		void ImportParameters(IBomComponent originalComponent, IEnumerable<string> paramNames)
		{
			paramNames.ForEach(paramName => ImportParameter(originalComponent, paramName));
		}

		void ImportParameter(IBomComponent originalComponent, string paramName)
		{
			IBomParameter parameter;
			// A name the original lacks is skipped, not added with an empty value.
			if (originalComponent.Parameters.TryGet(paramName, out parameter))
				this.Parameters[paramName] = parameter;
		}
		#endregion
	}
}
