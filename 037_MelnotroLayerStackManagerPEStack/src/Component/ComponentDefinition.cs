using Melnotro.LayerStackManager.Components;

// Lets the component loader find the printed electronics technology UI component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmPEStackupUIComponentId, typeof(Melnotro.LayerStackManager.PEStackup.UI.Component.PEStackupTechnologyUIComponent), Name = ComponentReferences.LsmPEStackupUIComponentName)]
