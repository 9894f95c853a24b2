/*
 * Moves the associated grid's current column to a set index each time IsEnabled turns true. It
 * then turns IsEnabled back off when the grid view hides its editor, so the next true assignment
 * acts again. The HiddenEditor handler is hooked at the grid's first DataContextChanged and
 * unhooked on detach. IsEnabled, Column and RowIndexToChangeColumn are the bindable inputs.
 */
using System.Windows;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Melnotro.PCB.DocumentViews.Behaviors
{
    public class SelectColumnBehavior : Behavior<Grid>
    {
        /// <summary>
        /// The callback runs only when the value actually changes, and only a change to true moves
        /// the column; the default is false.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SelectColumnBehavior), new PropertyMetadata(false, OnEditModeChanged));

        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(int), typeof(SelectColumnBehavior), new PropertyMetadata(0));

        /// <summary>
        /// This is a threshold, not a target row: the column moves only when the grid shows more
        /// visible rows than this value, so with the default 1 at least two rows are needed.
        /// </summary>
        public static readonly DependencyProperty RowIndexToChangeColumnProperty =
            DependencyProperty.Register("RowIndexToChangeColumn", typeof(int), typeof(SelectColumnBehavior), new PropertyMetadata(1));

        /// <summary>
        /// Static property callback that reads Column and the row threshold from the behavior
        /// instance; when the behavior is not attached, AssociatedObject is null and nothing
        /// happens.
        /// </summary>
        private static void OnEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as SelectColumnBehavior;
            var grid = behavior?.AssociatedObject;
            if ((bool)e.NewValue && grid != null)
            {
                var column = (int)d.GetValue(ColumnProperty);
                var row = (int)d.GetValue(RowIndexToChangeColumnProperty);

                // Example: Column 2, threshold 1, 5 visible rows and 4 columns gives 5 > 1 and 4 >
                // 2, so Columns[2] becomes current; with only 1 visible row nothing changes.
                if (grid.VisibleRowCount > row && grid.Columns.Count > column)
                    grid.CurrentColumn = grid.Columns[column];
            }
        }

        /// <summary>
        /// Resetting IsEnabled to false here makes the next true an actual value change, so the
        /// callback fires again.
        /// </summary>
        private void ShowEditorBehavior_HiddenEditor(object sender, EditorEventArgs e)
        {
            SetValue(IsEnabledProperty, false);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
        }

        /// <summary>
        /// The view is looked up at the first DataContextChanged after OnAttached, and if View is
        /// not a GridViewBase nothing is hooked; the handler removes itself, so it runs once per
        /// attachment.
        /// </summary>
        private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var gridView = AssociatedObject.View as GridViewBase;
            if (gridView != null)
                gridView.HiddenEditor += ShowEditorBehavior_HiddenEditor;

            AssociatedObject.DataContextChanged -= AssociatedObject_DataContextChanged;
        }

        protected override void OnDetaching()
        {
            var gridView = AssociatedObject.View as GridViewBase;
            if (gridView != null)
                gridView.HiddenEditor -= ShowEditorBehavior_HiddenEditor;

            base.OnDetaching();
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public int Column
        {
            get { return (int)GetValue(ColumnProperty); }
            set { SetValue(ColumnProperty, value); }
        }

        public int RowIndexToChangeColumn
        {
            get { return (int)GetValue(RowIndexToChangeColumnProperty); }
            set { SetValue(RowIndexToChangeColumnProperty, value); }
        }
    }
}
