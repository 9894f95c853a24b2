using Melnotro.MaterialLibrary.Components;

// Lets the component loader find the material library component by its id.
[assembly: Melnotro.Infrastructure.Components.ComponentDefinition(ComponentReferences.MlComponentId, typeof(Melnotro.MaterialLibrary.Component.MaterialLibraryComponent), Name = ComponentReferences.MlComponentName)]
