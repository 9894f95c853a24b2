/*
 * Keeps a bindable IsInEditMode flag and the grid's cell editor in step in both directions.
 * Setting the flag opens or posts the editor on the attached grid's view, and the view's
 * ShownEditor and HiddenEditor events write the flag back. The view events are hooked on the
 * grid's first DataContextChanged rather than in OnAttached. That hook removes itself, so it runs
 * once per attachment.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using GridControl = Melnotro.Controls.Wpf.Grid;

namespace Melnotro.PCB.DocumentViews.Behaviors
{
    public class ShowEditorBehavior : Behavior<GridControl>
    {
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode",
                typeof(bool),
                typeof(ShowEditorBehavior),
                new PropertyMetadata(false, OnEditModeChanged));

        /// <summary>
        /// True queues ShowEditor at ApplicationIdle priority, so pending layout and input finish
        /// before the editor opens. False posts the current editor value at once. Both branches do
        /// nothing when there is no grid or view.
        /// </summary>
        private static void OnEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (d as ShowEditorBehavior)?.AssociatedObject;
            if ((bool) e.NewValue)
            {
                grid?.Dispatcher?.BeginInvoke(new System.Action(() =>
                {
                    grid?.View?.ShowEditor();
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }
            else
            {
                grid?.View?.PostEditor();
            }
        }

        private void ShowEditorBehavior_HiddenEditor(object sender, EditorEventArgs e)
        {
            SetValue(IsInEditModeProperty, false);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
        }

        /// <summary>
        /// Only views that are GridViewBase get hooked; with any other view, IsInEditMode changes
        /// only through bindings or setters.
        /// </summary>
        private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var gridViewBase = AssociatedObject.View as GridViewBase;
            if (gridViewBase != null)
            {
                gridViewBase.HiddenEditor += ShowEditorBehavior_HiddenEditor;
            }

            var viewBase = AssociatedObject.View as GridViewBase;
            if (viewBase != null)
            {
                viewBase.ShownEditor += ShowEditorBehavior_ShownEditor;
            }

            AssociatedObject.DataContextChanged -= AssociatedObject_DataContextChanged;
        }

        private void ShowEditorBehavior_ShownEditor(object sender, EditorEventArgs e)
        {
            SetValue(IsInEditModeProperty, true);
        }

        protected override void OnDetaching()
        {
            var gridViewBase = AssociatedObject.View as GridViewBase;
            if (gridViewBase != null)
            {
                gridViewBase.HiddenEditor -= ShowEditorBehavior_HiddenEditor;
            }

            var viewBase = AssociatedObject.View as GridViewBase;
            if (viewBase != null)
            {
                viewBase.ShownEditor -= ShowEditorBehavior_ShownEditor;
            }
            base.OnDetaching();
        }

        /// <summary>
        /// Static accessors over the same property let it be read or set on a behavior instance
        /// from outside, in the style of an attached property.
        /// </summary>
        public static bool GetIsInEditMode(DependencyObject d)
        {
            return (bool) d.GetValue(IsInEditModeProperty);
        }

        public static void SetIsInEditMode(DependencyObject d, bool value)
        {
            d.SetValue(IsInEditModeProperty, value);
        }
    }
}
