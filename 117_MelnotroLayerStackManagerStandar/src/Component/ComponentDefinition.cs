using Melnotro.LayerStackManager.Components;

// Lets the component loader find the standard technology component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmStandardStackupComponentId, typeof(Melnotro.LayerStackManager.StandardStackup.Component.StandardStackupTechnologyComponent), Name = ComponentReferences.LsmStandardStackupComponentName)]
