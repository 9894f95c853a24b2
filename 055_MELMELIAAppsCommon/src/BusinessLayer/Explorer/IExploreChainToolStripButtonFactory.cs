/*
 * Declares an internal factory that builds a ToolStripItem either for an ExplorerForm parent or
 * for an IExplorerProvider.
 */
using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer.Explorer;


namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	internal interface IExploreChainToolStripButtonFactory
	{
		ToolStripItem Create(ExplorerForm parent);

		ToolStripItem Create(IExplorerProvider provider);
	}
}
