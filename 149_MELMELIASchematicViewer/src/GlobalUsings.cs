// MelmeliaFile, IHasKey and ITwoWayEnumerator, which these files import from MELMELIA.IO and MELMELIA.Collections, are declared in MELMELIA.Common (059).
global using MELMELIA.Common;
global using IApplicationHelp = MELMELIA.Controls.Help.IApplicationHelp;
global using IContainer = System.ComponentModel.IContainer;
global using NetlistElementDisplay = MELMELIA.Controls.Controllers.NetlistElementDisplay;
global using DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas;
