// Files of this part name core types from the namespaces they had before commoncs moved them
// (MELMELIA.Common, MELMELIA.IO, MELMELIA.Errors, ...); these imports join the two.
global using MELMELIA;
global using MELMELIA.Common;
global using MELMELIA.IO;
global using MELMELIA.DI;
global using MELMELIA.Errors;
global using MELMELIA.Settings;
global using MELMELIA.WinForms;
global using MELMELIA.Common.Container;
global using MELMELIA.Controls;
global using MELMELIA.Controls.ExtendedListBox;
global using XJInteger = MELMELIA.Common.XJInteger;
// The docking types the files use unqualified, from the docking library.
global using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
global using DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas;
global using DockContent = WeifenLuo.WinFormsUI.Docking.DockContent;
global using DockPanel = WeifenLuo.WinFormsUI.Docking.DockPanel;
global using IDockContent = WeifenLuo.WinFormsUI.Docking.IDockContent;
global using DockPane = WeifenLuo.WinFormsUI.Docking.DockPane;
// The layout viewer's window settings, which the files import from the layout viewer's namespace.
global using LayoutViewerSettings = MELMELIA.Controls.PCBInvestigator.LayoutViewerSettings;
// Files of this part use System and its collections without importing them.
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using MELMELIA.Controls.Help;
global using System.IO;
global using System.Threading.Tasks;
global using System.Windows.Forms;
global using System.Drawing;
// The open project's tracker is the error tracker of MELMELIA.Errors (the project's ProjectTracker), not MELMELIA.Common's.
global using ITracker = MELMELIA.Errors.ITracker;
