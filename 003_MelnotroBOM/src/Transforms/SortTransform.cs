/*
 * Produces a new schema holding the input's components reordered by a BomComponentComparer chosen
 * at creation. The factory overloads differ only in whether explicit sort parameters and a full
 * parameter list are passed on to the comparer. This transform returns a schema built by
 * BomSchema.Factory from the input, not the input itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
	public sealed class SortTransform : IBomSchemaTransform
	{
		#region Factory Methods
		public static IBomSchemaTransform Default()
		{ return new SortTransform(BomComponentComparer.Default()); }

		public static IBomSchemaTransform Default(IEnumerable<Tuple<string, ListSortDirection>>/*!*/ allParameters)
		{ return new SortTransform(BomComponentComparer.Default(allParameters)); }

		public static IBomSchemaTransform Parameters(IEnumerable<Tuple<string, ListSortDirection>> sortParameters)
		{ return new SortTransform(BomComponentComparer.Parameters(sortParameters)); }

		public static IBomSchemaTransform Parameters(IEnumerable<Tuple<string, ListSortDirection>> sortParameters,
			IEnumerable<Tuple<string, ListSortDirection>> /*!*/ allParameters)
		{ return new SortTransform(BomComponentComparer.Parameters(sortParameters, allParameters)); }
		#endregion

		#region Ctor
		SortTransform(IComparer<IBomComponent> comparer)
		{ this.comparer = comparer; }
		#endregion


		#region IBomDataTransform
		public IBomSchema TransformSchema(IBomSchema schema)
		{
			var resultSchema = BomSchema.Factory.CreateSchema(schema);
			// LINQ OrderBy is a stable sort, so components the comparer ranks equal keep their
			// input order.
			resultSchema.AssignComponents(schema.Components.OrderBy(component => component, comparer));
			return resultSchema;
		}
		#endregion

		#region definition
		readonly IComparer<IBomComponent> comparer;
		#endregion
	}
}
