global using DockState = WeifenLuo.WinFormsUI.Docking.DockState;
global using IDockContent = WeifenLuo.WinFormsUI.Docking.IDockContent;
