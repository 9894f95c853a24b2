// Files of this part name core types from the namespaces they had before commoncs moved them
// (MELMELIA.Common, MELMELIA.Settings, MELMELIA.IO, ...); these imports join the two.
global using MELMELIA.Common;
global using MELMELIA.Settings;
global using MELMELIA.IO;
global using MELMELIA.DI;
global using MELMELIA.WinForms;
global using MELMELIA.Common.Container;
// Types the files name from namespaces of this part that they do not import (moved between folders).
global using MELMELIA.Controls.ExtendedListBox;
global using MELMELIA.Controls.Util;
global using NetlistElementDisplay = MELMELIA.Controls.Controllers.NetlistElementDisplay;
global using ExternalBoards = MELMELIA.NetClasses.ExternalBoards;
global using ApplicationHelp = MELMELIA.Controls.Help.ApplicationHelp;
global using ErrorMessagesControl = MELMELIA.Controls.Dialogs.ErrorMessagesControl;
global using MELMELIA.Help;
// Files name the XJInteger namespace of common.dll by its last part.
global using XJInteger = MELMELIA.Common.XJInteger;
// The docking types the files use unqualified, from the docking library under MELMELIA.Docking.
global using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
global using DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas;
global using DockAlignment = WeifenLuo.WinFormsUI.Docking.DockAlignment;
global using IDockContent = WeifenLuo.WinFormsUI.Docking.IDockContent;
global using DockPane = WeifenLuo.WinFormsUI.Docking.DockPane;
global using DeserializeDockContent = WeifenLuo.WinFormsUI.Docking.DeserializeDockContent;
global using DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle;
