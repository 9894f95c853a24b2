using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     Helper class that used to bind some data to column, because DataGrid can't bind to <see cref="IEntity">entity</see>'s properties directly.
    /// </summary>
    public class ColumnBindingHelper
    {
        /// <summary> Path property that is binding path for the attached colomn. </summary>
        public static readonly DependencyProperty PathProperty
            = DependencyProperty.RegisterAttached("Path", typeof(string), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(string.Empty, OnPathChanged));

        /// <summary> Mode property that is binding mode for the attached colomn. </summary>
        public static readonly DependencyProperty ModeProperty
            = DependencyProperty.RegisterAttached("Mode", typeof(BindingMode), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(BindingMode.Default, OnModeChanged));

        /// <summary> Source property that is binding source for the attached colomn. </summary>
        public static readonly DependencyProperty SourceProperty
            = DependencyProperty.RegisterAttached("Source", typeof(object), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(null, OnSourceChanged));

        /// <summary> FieldName property that is path of the attached colomn. </summary>
        public static readonly DependencyProperty FieldNameProperty
            = DependencyProperty.RegisterAttached("FieldName", typeof(string), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(string.Empty, OnFieldNameChanged));

        /// <summary> Converter property that is converter for the attached colomn. </summary>
        public static readonly DependencyProperty ConverterProperty
            = DependencyProperty.RegisterAttached("Converter", typeof(IValueConverter), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(null, OnConverterChanged));

        /// <summary> ConverterParameter property that is converter parameter for the attached colomn. </summary>
        public static readonly DependencyProperty ConverterParameterProperty
            = DependencyProperty.RegisterAttached("ConverterParameter", typeof(object), typeof(ColumnBindingHelper),
                                                  new UIPropertyMetadata(null, OnConverterParameterChanged));

        /// <summary>
        ///     Gets the value of the PathProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static string GetPath(DependencyObject target)
        {
            return (string)target.GetValue(PathProperty);
        }

        /// <summary>
        ///     Sets the value of the PathProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">Path property value.</param>
        public static void SetPath(DependencyObject target, string value)
        {
            target.SetValue(PathProperty, value);
        }

        /// <summary>
        /// Any of the binding inputs changing rebuilds the whole binding, so setting them in any
        /// order ends with the same binding.
        /// </summary>
        private static void OnPathChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateBinding(dependencyObject);
        }

        /// <summary>
        ///     Gets the value of the ModeProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static BindingMode GetMode(DependencyObject target)
        {
            return (BindingMode)target.GetValue(ModeProperty);
        }

        /// <summary>
        ///     Sets the value of the ModeProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">Mode property value.</param>
        public static void SetMode(DependencyObject target, BindingMode value)
        {
            target.SetValue(ModeProperty, value);
        }

        private static void OnModeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateBinding(dependencyObject);
        }

        /// <summary>
        ///     Gets the value of the SourceProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static object GetSource(DependencyObject target)
        {
            return target.GetValue(SourceProperty);
        }

        /// <summary>
        ///     Sets the value of the SourceProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">Source property value.</param>
        public static void SetSource(DependencyObject target, object value)
        {
            target.SetValue(SourceProperty, value);
        }

        private static void OnSourceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateBinding(dependencyObject);
        }

        /// <summary>
        ///     Gets the value of the FieldNameProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static string GetFieldName(DependencyObject target)
        {
            return (string)target.GetValue(FieldNameProperty);
        }

        /// <summary>
        ///     Sets the value of the FieldNameProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">FieldName property value.</param>
        public static void SetFieldName(DependencyObject target, string value)
        {
            target.SetValue(FieldNameProperty, value);
        }

        /// <summary>
        /// FieldName is copied straight onto the column and does not take part in the binding
        /// rebuild.
        /// </summary>
        private static void OnFieldNameChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Only grid columns are affected; on any other element the attached values are stored
            // but ignored.
            var column = dependencyObject as GridColumn;
            if (column == null)
            {
                return;
            }

            column.FieldName = ((string)e.NewValue);
        }

        /// <summary>
        ///     Gets the value of the ConverterProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static IValueConverter GetConverter(DependencyObject target)
        {
            return ((IValueConverter)target.GetValue(ConverterProperty));
        }

        /// <summary>
        ///     Sets the value of the ConverterProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">Converter property value.</param>
        public static void SetConverter(DependencyObject target, IValueConverter value)
        {
            target.SetValue(ConverterProperty, value);
        }

        private static void OnConverterChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            UpdateBinding(dependencyObject);
        }

        /// <summary>
        ///     Gets the value of the ConverterParameterProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object from which the property value is read.</param>
        public static object GetConverterParameter(DependencyObject target)
        {
            return target.GetValue(ConverterParameterProperty);
        }

        /// <summary>
        ///     Sets the value of the ConverterParameterProperty attached property to a specified element.
        /// </summary>
        /// <param name="target">Object to which the property value is written.</param>
        /// <param name="value">ConverterParameter property value.</param>
        public static void SetConverterParameter(DependencyObject target, object value)
        {
            target.SetValue(ConverterParameterProperty, value);
        }

        private static void OnConverterParameterChanged(DependencyObject dependencyObject,
                                                        DependencyPropertyChangedEventArgs e)
        {
            UpdateBinding(dependencyObject);
        }

        /// <summary>
        ///     Updates binding for the source column.
        /// </summary>
        private static void UpdateBinding(DependencyObject dependencyObject)
        {
            // Silently ignored for anything that is not a grid column.
            var column = dependencyObject as GridColumn;
            if (column == null)
            {
                return;
            }

            var path = GetPath(dependencyObject);
            var mode = GetMode(dependencyObject);
            var source = GetSource(dependencyObject);
            var converter = GetConverter(dependencyObject);
            var converterParameter = GetConverterParameter(dependencyObject);
            // With an empty path the column binding is left as it was, so clearing Path does not
            // remove an earlier binding.
            if (!string.IsNullOrEmpty(path))
            {
                // A fresh binding is created each time because a binding cannot be changed once it
                // is in use.
                var binding = new Binding(path)
                              {
                                  Mode = mode,
                                  Converter = converter,
                                  ConverterParameter = converterParameter,
                              };
                // Without a source the binding resolves against the cell's data context.
                if (source != null)
                {
                    binding.Source = source;
                }
                // Replacing the binding after the grid has loaded takes effect through the
                // column's own handling of the Binding property.
                column.Binding = (binding);
            }
        }
    }
}
