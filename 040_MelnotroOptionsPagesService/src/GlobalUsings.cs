// The factory and the page service are composed by the multi-board assembly server's container
// (131 PluginServerModule.Compose), which exports this composition service.
global using IComponentCompositionService = Melnotro.Designer.MultiBoardAssembly.Contracts.IComponentCompositionService;
// The properties panel's data object, not the clipboard's System.Windows.IDataObject.
global using IDataObject = Melnotro.Designer.InteractiveProperties.Contracts.DataObjects.IDataObject;
