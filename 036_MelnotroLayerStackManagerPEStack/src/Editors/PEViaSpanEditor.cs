/*
 * Via span editor for PE stackups; it only forwards the document to ViaSpanEditorBase.
 */
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Editors
{
  public class PEViaSpanEditor : ViaSpanEditorBase
  {
		public PEViaSpanEditor(IStackupDocumentInternal document) : base(document)
		{
		}
	}
}
