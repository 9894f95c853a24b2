using Melnotro.LayerStackManager.Components;

// Lets the component loader find the 3D visualizer UI component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.LsmVisualizationUIComponentId, typeof(Melnotro.LayerStackManager.Visualization.UI.Component.VisualizationUIComponent), Name = ComponentReferences.LsmVisualizationUIComponentName)]
