using Melnotro.LayerStackManager.Components;

// Lets the component loader find the standard technology UI component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmStandardStackupUIComponentId, typeof(Melnotro.LayerStackManager.StandardStackup.UI.Component.StandardStackupTechnologyUIComponent), Name = ComponentReferences.LsmStandardStackupUIComponentName)]
