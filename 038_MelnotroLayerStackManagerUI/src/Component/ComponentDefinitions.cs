using Melnotro.LayerStackManager.Components;

// Lets the component loader find the Layer Stack Manager UI and its generic technology UI component by their ids.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmUIComponentId, typeof(Melnotro.LayerStackManager.UI.Component.LayerStackManagerUIComponent), Name = ComponentReferences.LsmUIComponentName)]
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmGenericStackupUIComponentId, typeof(Melnotro.LayerStackManager.UI.DefaultComponents.GenericStackupTechnology.GenericStackupTechnologyUIComponent), Name = ComponentReferences.LsmGenericStackupUIComponentName)]
