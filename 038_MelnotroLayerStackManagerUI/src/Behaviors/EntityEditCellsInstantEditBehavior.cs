/*
 * Lets a single mouse press on a grid cell run a button inside that cell's EntityEdit. On
 * MouseDown over a cell of an editable column, it finds the cell's LightweightCellEditor and
 * hit-tests the EntityEdit under the pointer. If the element hit is the content or template part
 * of a Button, that button's command runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.ExtensibleLibraries.Wpf;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class EntityEditCellsInstantEditBehavior : System.Windows.Interactivity.Behavior<TableViewEx>
    {        
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.MouseDown += this.OnPreviewMouseDown;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.MouseDown -= OnPreviewMouseDown;
            base.OnDetaching();
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // If the view is not a TableView, hit is null and reading InRowCell throws. The
                // catch at the end swallows that NullReferenceException, as it does for any other
                // null dereference in this handler.
                var hit = (this.AssociatedObject as TableView)?.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hit.InRowCell)
                {                    
                    if (hit.Column?.AllowEditing == DevExpress.Utils.DefaultBoolean.True)
                    {                        
                        // Edits are enabled for this column.
                        // Find the LightweightCellEditor that contains an entity edit:
                        var editor = (this.AssociatedObject as DataViewBase)
                            ?.GetCellElementByRowHandleAndColumn(hit.RowHandle, hit.Column) as LightweightCellEditor;
                        if (editor == null)
                            return;
                        var entityEdit = editor.FindElementByType<EntityEdit>();
                        if (entityEdit == null)
                            return;

                        IInputElement element = VisualTreeHelper.HitTest(entityEdit, e.GetPosition(entityEdit))?.VisualHit as IInputElement;
                        var contentFrameworkElement = element as FrameworkElement;
                        // The visual that is hit is usually the button's content or part of its
                        // template. The button is therefore looked for first as the logical Parent
                        // and then as the TemplatedParent.
                        var contentButton = contentFrameworkElement?.Parent as Button;

                        if (contentButton == null)
                            contentButton = contentFrameworkElement?.TemplatedParent as Button;

                        if (contentButton != null)
                        {
                            // The command runs with a null parameter, and only when CanExecute
                            // allows it.
                            if (contentButton.Command?.CanExecute(null) == true)
                                contentButton.Command?.Execute(null);
                            // Don't stop propagation, let it bubble up.
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {
            }
        }

    }
}
