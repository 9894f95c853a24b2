/*
 * Text editor that shows and edits a color while exposing it as a brush through SelectedBrush.
 * EditValue holds a Color; the nested converter turns it into a SolidColorBrush for SelectedBrush
 * and for the display text, and turns a brush back into a Color when SelectedBrush is set. The two
 * directions run through OnSourceEditValueChanged and SetEditValue, and the initializing flag
 * stops each one from re-triggering the other.
 */
using Melnotro.Infrastructure.Wpf.Extensions;
using DevExpress.Xpf.Editors;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public class ColorPickerEdit : TextEdit
    {
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register(
                "SelectedBrush",
                typeof(Brush),
                typeof(ColorPickerEdit),
                new UIPropertyMetadata(new SolidColorBrush(Colors.Transparent), OnBrushChanged));

        /// <summary>
        /// True only while OnSourceEditValueChanged pushes EditValue into SelectedBrush.
        /// SetEditValue returns early during that window, so the brush change it causes is not
        /// written back to EditValue.
        /// </summary>
        private bool initializing;

        static ColorPickerEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerEdit), new FrameworkPropertyMetadata(typeof(ColorPickerEdit)));
        }

        public ColorPickerEdit()
        {
            Converter = new SolidColorBrushToMediaColorConverter();
            ValidateOnTextInput = false;

            EditValueChanged += OnSourceEditValueChanged;
        }

        /// <summary>
        /// Runs whenever SelectedBrush changes, whether from code, from a binding or from
        /// OnSourceEditValueChanged, and forwards the new brush to SetEditValue.
        /// </summary>
        private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ColorPickerEdit edit)
            {
                edit.SetEditValue(e.NewValue);
            }
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        protected SolidColorBrushToMediaColorConverter Converter { get; }

        protected override string FormatDisplayText(object editValue, bool applyFormatting)
        {
            // Displays the text of the brush built from the edit value. A Color, a Brush and any
            // other value all produce text; any other value is shown as Transparent.
            return Converter.Convert(editValue, typeof(string), null, null)?.ToString();
        }

        private void OnSourceEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            initializing = true;

            try
            {
                // Example: an EditValue of Colors.Red gives a new SolidColorBrush(Red) here, and a
                // null EditValue gives a Transparent brush.
                SelectedBrush = (SolidColorBrush)Converter.Convert(EditValue, typeof(string), null, null);
            }
            finally
            {
                initializing = false;
            }
        }

        /// <summary>
        /// Converts the brush to a Color and stores it as EditValue. When the editor is active
        /// inside a grid cell, it first makes that cell's row and column current and opens the
        /// editor, then commits, so the value goes through the grid's own edit and commit. If the
        /// cell data, the view or the grid cannot be found, nothing is stored.
        /// </summary>
        protected void SetEditValue(object value)
        {
            if (initializing)
                return;

            if (EditMode == EditMode.InplaceActive)
            {
                var gridCellData = DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                var gridView = this.FindVisualParent<DevExpress.Xpf.Grid.GridViewBase>();
                var gridcontrol = gridView?.Grid;

                if (gridCellData?.RowData != null && gridView != null && gridcontrol != null)
                {
                    gridcontrol.CurrentItem = gridCellData.RowData.Row;
                    gridcontrol.CurrentColumn = gridCellData.Column;
                    gridView.ShowEditor();

                    EditValue = Converter.ConvertBack(value, typeof(SolidColorBrush), null, CultureInfo.InvariantCulture);

                    gridView.CommitEditing();
                }
            }
            else
            {
                EditValue = Converter.ConvertBack(value, typeof(SolidColorBrush), null, CultureInfo.InvariantCulture);
            }
        }

        protected class SolidColorBrushToMediaColorConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value is Color color)
                {
                    return new SolidColorBrush(color);
                }
                else if (!(value is Brush))
                {
                    return new SolidColorBrush(Colors.Transparent);
                }

                return value;
            }

            /// <summary>
            /// Any value that is not a SolidColorBrush, including null or a gradient brush, becomes
            /// Colors.Transparent.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var solidColorBrush = value as SolidColorBrush;
                return solidColorBrush?.Color ?? Colors.Transparent;
            }
        }
    }
}
