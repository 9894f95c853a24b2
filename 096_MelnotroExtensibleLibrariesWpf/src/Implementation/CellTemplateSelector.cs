using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Data.Dimensional;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.EditForm;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     <see cref="CellTemplateSelector"/> is responsible for providng <see cref="DataTemplate"/>
    ///     depending on the type of the <see cref="PropertyMetadataEx">property</see> being edited.
    /// </summary>
    public class CellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Shared across every selector instance and keyed only by resource key, so the first
        /// template found for a key is reused for all grids, whatever container later asks for it.
        /// </summary>
        private static readonly Dictionary<ComponentResourceKey, DataTemplate> cacheDataTemplates
            = new Dictionary<ComponentResourceKey, DataTemplate>();

        /// <inheritdoc />
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Both stay null for any item that is neither a grid cell nor an edit-form cell, which
            // leads to the empty cell template.
            PropertyMetadataEx property = null;
            EntityGridRow row = null;
            if (item is EditGridCellData)
            {
                property = GridHelper.GetPropertyMetadataFromGridCellData((EditGridCellData)item, out row);
            }
            else if (item is EditFormCellData)
            {
                property = GridHelper.GetPropertyMetadataFromEditFormCellData((EditFormCellData)item, out row);
            }

            return SelectTemplateCore(property, row, container);
        }

        /// <summary>
        ///     Selects editable template for the specified <paramref name="property"/>.
        /// </summary>
        /// <param name="property"> The <see cref="IPropertyMetadata">property</see> being edited. </param>
        /// <param name="row"> The <see cref="EntityGridRow">entity</see> that contains <paramref name="property"/>. </param>
        /// <returns> The key of <see cref="DataTemplate"/> to edit value of the <paramref name="property"/>. /> </returns>
        protected virtual ComponentResourceKey SelectEditableTemplateKey(PropertyMetadataEx property, EntityGridRow row)
        {
            // The checks run in order and the first match wins, so a CLR enum never reaches the
            // metadata enum branch. Any type not matched falls back to the text template.
            var key = EntityGridResourceKeys.TextCellTemplate;
            var meta = property.Metadata;
            if (meta.PropertyType.IsEnum)
            {
                key = EntityGridResourceKeys.ClrEnumCellTemplate;
            }
            else if (meta.IsEnum)
            {
                key = EntityGridResourceKeys.EnumCellTemplate;
            }
            else if (typeof(IDimValue).IsAssignableFrom(meta.PropertyType))
            {
                key = EntityGridResourceKeys.DimValueCellTemplate;
            }
            else if (meta.ExtensibleTypeId.HasValue)
            {
                key = EntityGridResourceKeys.EntityValueCellTemplate;
            }
            else if (meta.PropertyType == typeof(DateTime))
            {
                key = EntityGridResourceKeys.DateCellTemplate;
            }
            else if (meta.PropertyType == typeof(bool))
            {
                key = EntityGridResourceKeys.BoolCellTemplate;
            }
            else if (meta.PropertyType == typeof(Color))
            {
                key = EntityGridResourceKeys.ColorCellTemplate;
            }
            return key;
        }

        /// <summary>
        ///     Selects read-only template for the specified <paramref name="property"/>.
        /// </summary>
        /// <param name="property"> The <see cref="IPropertyMetadata">property</see> being edited. </param>
        /// <param name="row"> The <see cref="EntityGridRow">entity</see> that contains <paramref name="property"/>. </param>
        /// <returns> The key of <see cref="DataTemplate"/> to view value of the <paramref name="property"/>. /> </returns>
        protected virtual ComponentResourceKey SelectReadOnlyTemplateKey(PropertyMetadataEx property, EntityGridRow row)
        {
            // Mirrors the editable selection branch for branch; a new kind of property needs a
            // case in both methods to keep edit and view looks paired.
            var key = EntityGridResourceKeys.TextReadOnlyCellTemplate;
            var meta = property.Metadata;
            if (meta.PropertyType.IsEnum)
            {
                key = EntityGridResourceKeys.ClrEnumReadOnlyCellTemplate;
            }
            else if (meta.IsEnum)
            {
                key = EntityGridResourceKeys.EnumReadOnlyCellTemplate;
            }
            else if (typeof(IDimValue).IsAssignableFrom(meta.PropertyType))
            {
                key = EntityGridResourceKeys.DimValueReadOnlyCellTemplate;
            }
            else if (meta.ExtensibleTypeId.HasValue)
            {
                key = EntityGridResourceKeys.EntityValueReadOnlyCellTemplate;
            }
            else if (meta.PropertyType == typeof(DateTime))
            {
                key = EntityGridResourceKeys.DateReadOnlyCellTemplate;
            }
            else if (meta.PropertyType == typeof(bool))
            {
                key = EntityGridResourceKeys.BoolReadOnlyCellTemplate;
            }
            else if (meta.PropertyType == typeof(Color))
            {
                key = EntityGridResourceKeys.ColorReadOnlyCellTemplate;
            }
            return key;
        }

        /// <summary>
        ///     Returns a <see cref="DataTemplate"/> depending on the type of the <see cref="PropertyMetadataEx">property</see> 
        ///     being edited. This method is called when <see cref="CellTemplateSelector"/> looking for a suitable <see cref="DataTemplate"/>.
        /// </summary>
        /// <param name="property"> Property being edited. </param>
        /// <param name="row"> Row that contains property. </param>
        /// <param name="container"> UI container for the <see cref="DataTemplate"/>. </param>
        /// <returns> The <see cref="DataTemplate"/> that should be used. </returns>
        protected virtual DataTemplate SelectTemplateCore(PropertyMetadataEx property, EntityGridRow row, DependencyObject container)
        {
            ComponentResourceKey key = null;
            // A row whose type lacks the property, for example a base-type row shown under a
            // column added by a derived type, gets the empty template.
            if (property != null && row != null && row.TypeHasProperty(property.PropertyId))
            {
                if (row.CanEditProperty(property.PropertyId))
                {
                    key = SelectEditableTemplateKey(property, row);
                }
                else
                {
                    key = SelectReadOnlyTemplateKey(property, row);
                }
            }
            // Also covers an override of either key method that returns null.
            if (key == null)
            {
                key = EntityGridResourceKeys.EmptyCellTemplate;
            }

            DataTemplate dataTemplate;
            // DataTemplate instances are cached, so that a new DataTemplate is not created for each grid cell.
            if (cacheDataTemplates.TryGetValue(key, out dataTemplate))
            {
                return dataTemplate;
            }
            // FindResource throws when the key is missing, so the null check below does not cover
            // an absent resource. The cast assumes the container is a FrameworkElement.
            var contextElement = ((FrameworkElement)container);
            dataTemplate = ((DataTemplate)contextElement.FindResource(key));
            if (dataTemplate != null)
            {
                // The read and the add are not locked, so this relies on all calls coming from the
                // UI thread.
                cacheDataTemplates.Add(key, dataTemplate);
            }
            return dataTemplate;
        }
    }
}
