using System;
using DevExpress.Xpf.Grid;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    /// The columns every entity grid adds to a type's properties: the row number, the library
    /// source of the entity and its type. Their values are the row's properties of the same name.
    /// </summary>
    public static class AttachedProperties
    {
        public static readonly AttachedPropertyMetadata RowNumberProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "RowNumber"))
        {
            DisplayName = (LString)"#", PropertyType = typeof(int), IsReadOnly = true, IsMetadataReadOnly = true, DefaultOrdering = int.MinValue
        };

        public static readonly AttachedPropertyMetadata SourceProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "Source"))
        {
            DisplayName = (LString)"Source", PropertyType = typeof(string), IsReadOnly = true, IsMetadataReadOnly = true, DefaultOrdering = int.MinValue + 1
        };

        public static readonly AttachedPropertyMetadata EntityTypeProperty = new AttachedPropertyMetadata(new PropertyId(Guid.Empty, null, "TypeId"))
        {
            DisplayName = (LString)"Type", PropertyType = typeof(Guid), IsMetadataReadOnly = true, DefaultOrdering = int.MinValue + 2
        };
    }

    /// <summary>How the attached columns are shown: pinned to the left, always there.</summary>
    public static class AttachedPropertiesVisual
    {
        public static readonly PropertyVisualMetadata RowNumberPropertyVisual = new PropertyVisualMetadata(AttachedProperties.RowNumberProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, CanChangeVisibility = false, Width = 40, IsConfigurable = false
        };

        public static readonly PropertyVisualMetadata SourcePropertyVisual = new PropertyVisualMetadata(AttachedProperties.SourceProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, Width = 80
        };

        public static readonly PropertyVisualMetadata EntityTypePropertyVisual = new PropertyVisualMetadata(AttachedProperties.EntityTypeProperty.Id)
        {
            Fixed = FixedStyle.Left, IsVisible = true, Width = 120
        };
    }
}
