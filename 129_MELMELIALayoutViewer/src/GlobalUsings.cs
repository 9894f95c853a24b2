// Types these files use from other namespaces than the ones the other parts declare them in.
global using IHasKey = MELMELIA.Common.IHasKey;
global using ICanSerialize = MELMELIA.Common.ICanSerialize;
global using IAutowirer = MELMELIA.Common.Container.IAutowirer;
global using IApplicationHelp = MELMELIA.Controls.Help.IApplicationHelp;
global using IUiInvoker = MELMELIA.Controls.IUiInvoker;
global using LayoutProjectSettings = MELMELIA.LayoutViewer.BusinessLayer.LayoutViewerProjectSetting;
