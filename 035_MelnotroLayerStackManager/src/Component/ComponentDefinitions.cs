using Melnotro.LayerStackManager.Components;

// Lets the component loader find the Layer Stack Manager and its generic technology component by their ids.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmComponentId, typeof(Melnotro.LayerStackManager.Component.LayerStackManagerComponent), Name = ComponentReferences.LsmComponentName)]
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmGenericStackupComponentId, typeof(Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology.GenericStackupTechnologyComponent), Name = ComponentReferences.LsmGenericStackupComponentName)]
