// The tree-node contracts these files import from MELMELIA.Controls.Trees are declared in MELMELIA.Controls (161).
global using IAsyncTreeViewNode = MELMELIA.Controls.IAsyncTreeViewNode;
global using IAsyncTreeViewModel = MELMELIA.Controls.IAsyncTreeViewModel;

namespace MELMELIA.Controls.Trees
{
}
