/*
 * Stackup editor for PE stackups that only forwards the document to StackupEditorBase, with no
 * overrides.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Editors
{
	internal class PEStackupEditor : StackupEditorBase
	{
	#region Constructor

		public PEStackupEditor(IStackupDocumentInternal document) : base(document)
		{
		}
		#endregion
	}
}
