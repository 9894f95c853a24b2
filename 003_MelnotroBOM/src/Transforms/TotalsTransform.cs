/*
 * Writes schema-wide totals. These are the summed quantity of non-alternate components and a row
 * count when none is present. When the option is on and the repository returns a revision, the
 * project revision is written too.
 */
using System;
using System.Linq;

using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
	public class TotalsTransform : IBomSchemaTransform
	{
		#region Static
		public static IBomSchemaTransform Default
		{ get { return new TotalsTransform();}}
		#endregion

		#region Ctor
		protected TotalsTransform() {}
		#endregion

		#region IBomDataTransform
		public IBomSchema TransformSchema(IBomSchema schema)
		{
			UpdateTotals(schema);
			return schema;
		}
		#endregion

		protected virtual void UpdateTotals(IBomSchema schema)
		{
			var manager = schema.Manager;

			// Alternates are left out: quantities 2 and 3 plus an alternate with 3 give 5. The
			// TotalRows fallback below counts every component, alternates included.
			int totalQuantity = schema.Components.Where(c => !c.IsAlternate())/* no alternatives */.Sum(c => c.Quantity);
			schema.Totals.Set("TotalQuantity", totalQuantity);

			// in case SOM support not providing TotalRows
			if (!schema.Totals.Contains("TotalRows"))
				schema.Totals.Set("TotalRows", schema.Components.Count);

			if (manager.Options.IncludeDocumentParameters)
			{
				// The revision total is written only when the option is on and the repository
				// returns a revision for the project path.
				var revision = manager.Repository.DocumentRevisions.GetRevision(manager.Repository.ProjectFullPath);
				if (revision != null)
					schema.Totals.Set("VersionControl_ProjFolderRevNumber", revision.Revision);
			}
		}
	}
}
