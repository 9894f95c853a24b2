/*
 * Layer stack editor for PE stackups; it adds nothing to LayerStackEditorBase beyond passing the
 * document to its constructor.
 */
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Editors
{
	internal class PELayerStackEditor : LayerStackEditorBase {

    public PELayerStackEditor(IStackupDocumentInternal document) : base(document)
		{
		}
	}
}
