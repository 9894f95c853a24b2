/*
 * Wraps a part's parameter and finds its owning document on demand, by handing the part's
 * schematic id and hierarchy path to a function supplied at construction.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
	/// <summary>
	/// Parameter part that contains its part containter.
	/// </summary>
	public class PartParameterAdapter : ParameterAdapter
	{
		/// <summary>
		/// Called anew on every DM_OwnerDocument request; the result is not stored here.
		/// </summary>
		private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;

		public PartParameterAdapter(
			Melnotro.Sch.SignalCreator.Model.Layer3Id id,
			Melnotro.Sch.SignalCreator.Model.ParameterInfo parameter,
			PartAdapter ownerObject,
			Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider) :
			base(id, parameter, ownerObject, null)
		{
			this.ownerDocumentProvider = ownerDocumentProvider;
		}
		protected PartAdapter OwnerObject => base.OwnerObject as PartAdapter;
		public override IDocument DM_OwnerDocument()
		{
			var part = OwnerObject.PartInfo;
			// The part is cast to CoreObject to read its schematic id.
			return ownerDocumentProvider(((CoreObject)part.Part).GetSchematicId(), part.HierarchyPath);
		}
	}
}
