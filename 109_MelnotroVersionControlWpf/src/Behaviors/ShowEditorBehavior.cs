/*
 * Registers a boolean IsInEditMode dependency property whose change callback opens the view's
 * editor on true and closes it on false. It has static Get and Set accessors for use from XAML.
 * The callback does nothing unless the sender is a ShowEditorBehavior attached to a grid.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Melnotro.VersionControl.Wpf.Behaviors
{
    public partial class ShowEditorBehavior : Behavior<Grid>
    {
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register(
            nameof(IsInEditMode), typeof(bool), typeof(ShowEditorBehavior), new PropertyMetadata(false, (s, e) =>
            {
                // Null when the sender is not a ShowEditorBehavior or has no grid yet; both
                // branches below then do nothing.
                Grid grid = (s as ShowEditorBehavior)?.AssociatedObject;
                
                if ((bool)e.NewValue)
                {
                    if (grid?.View != null)
                    {
                        // Opening is queued at Render priority and runs after the current change
                        // returns. Closing below happens at once.
                        grid.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            grid.View.ShowEditor(true);
                        }), DispatcherPriority.Render);
                    }
                }
                else
                {
                    grid?.View?.HideEditor();
                }
            }));

        public static bool GetIsInEditMode(DependencyObject d)
        {
            return (bool)d.GetValue(IsInEditModeProperty);
        }

        public static void SetIsInEditMode(DependencyObject d, bool value)
        {
            d.SetValue(IsInEditModeProperty, value);
        }
    }
}
