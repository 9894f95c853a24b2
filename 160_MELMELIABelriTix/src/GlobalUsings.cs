// The tree-node contracts these files import from MELMELIA.Controls.Trees are declared in MELMELIA.Controls (161).
global using IAsyncTreeViewNode = MELMELIA.Controls.IAsyncTreeViewNode;
global using IAsyncTreeViewModel = MELMELIA.Controls.IAsyncTreeViewModel;

// The docking names the help window uses are DockPanel Suite's, as in MELMELIA.Controls (161).
global using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
global using IDockContent = WeifenLuo.WinFormsUI.Docking.IDockContent;
global using DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle;
global using DockHelper = MELMELIA.Docking.DockHelper;
global using IContainer = System.ComponentModel.IContainer;
global using ToolStripSearchBox = MELMELIA.Controls.ToolStrips.ToolStripSearchBox;
global using ICleanupManager = MELMELIA.Tasks.ICleanupManager;
global using CleanupHandler = MELMELIA.Tasks.CleanupHandler;
global using CleanupManager = MELMELIA.Core.Global.CleanupManager;

namespace MELMELIA.Controls.Trees
{
}

namespace MELMELIA.BelriTix.Application
{
}

namespace Common
{
}

namespace CefSharp.WinForms.Host
{
}
