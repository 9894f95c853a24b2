// The part names the host's component library interfaces through the SDK namespace ComponentLib; they are the host types of Rt_ComponentLibrary.
global using IComponentLibraryDocument = Rt_ComponentLibrary.IComponentLibraryDocument;
global using IComponentSet = Rt_ComponentLibrary.IComponentSet;
global using IComponentDefinition = Rt_ComponentLibrary.IComponentDefinition;
global using IRequiredModel = Rt_ComponentLibrary.IRequiredModel;
