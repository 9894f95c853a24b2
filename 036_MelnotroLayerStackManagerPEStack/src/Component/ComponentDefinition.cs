using Melnotro.LayerStackManager.Components;

// Lets the component loader find the printed electronics technology component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmPEStackupComponentId, typeof(Melnotro.LayerStackManager.PEStackup.Component.PEStackupTechnologyComponent), Name = ComponentReferences.LsmPEStackupComponentName)]
