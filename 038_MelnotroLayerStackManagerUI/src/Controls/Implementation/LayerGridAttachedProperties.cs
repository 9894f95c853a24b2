using System;
using DevExpress.Xpf.Grid;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    /// <summary>
    /// The columns the layer grids add to a layer type's properties: whether the layer is used,
    /// its number, its name and its type. Their values are the layer row's properties of the same
    /// name.
    /// </summary>
    public static class LayerGridAttachedProperties
    {
        public static readonly AttachedPropertyMetadata IsEnabledProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "IsEnabled"))
        {
            DisplayName = (LString)"Enabled", PropertyType = typeof(bool), IsMetadataReadOnly = true, DefaultOrdering = int.MinValue
        };

        public static readonly AttachedPropertyMetadata LayerNumberProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "LayerNumber"))
        {
            DisplayName = (LString)"#", PropertyType = typeof(int), IsOptional = true, IsReadOnly = true, IsMetadataReadOnly = true, DefaultOrdering = int.MinValue + 1
        };

        public static readonly AttachedPropertyMetadata NameProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "Name"))
        {
            DisplayName = (LString)"Name", PropertyType = typeof(string), IsMetadataReadOnly = true, DefaultOrdering = int.MinValue + 2
        };

        public static readonly AttachedPropertyMetadata TypeIdProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "TypeId"))
        {
            DisplayName = (LString)"Type", PropertyType = typeof(Guid), IsMetadataReadOnly = true, DefaultOrdering = int.MinValue + 3
        };
    }

    /// <summary>How the layer columns are shown: pinned to the left and always there.</summary>
    public static class LayerGridAttachedPropertiesVisual
    {
        public static readonly PropertyVisualMetadata IsEnabledPropertyVisual = new PropertyVisualMetadata(LayerGridAttachedProperties.IsEnabledProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, CanChangeVisibility = false, Width = 30, IsConfigurable = false
        };

        public static readonly PropertyVisualMetadata LayerNumberPropertyVisual = new PropertyVisualMetadata(LayerGridAttachedProperties.LayerNumberProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, CanChangeVisibility = false, Width = 40
        };

        public static readonly PropertyVisualMetadata NamePropertyVisual = new PropertyVisualMetadata(LayerGridAttachedProperties.NameProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, CanChangeVisibility = false, Width = 150
        };

        public static readonly PropertyVisualMetadata TypeIdPropertyVisual = new PropertyVisualMetadata(LayerGridAttachedProperties.TypeIdProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, CanChangeVisibility = false, Width = 120
        };
    }
}
