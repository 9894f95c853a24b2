/*
 * Lets a left click on a button act like a right click, and runs a bound command whenever the
 * right button is released over it. OnAttached and OnDetaching subscribe and unsubscribe the same
 * two handlers. A left click, unless the button's context menu is already open, is consumed and
 * replayed through the WPF input pipeline as a right-button mouse-up on the same button. The
 * right-button handler then runs Command with CommandParameter when execution is allowed.
 */
using System;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows.Input;

namespace Melnotro.PCB.DocumentViews
{
    public class ContextButtonBehavior : Behavior<Button>
    {
        public ICommand Command {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public object CommandTarget {
            get { return GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CommandProperty =
            System.Windows.DependencyProperty.Register("Command", typeof(ICommand), typeof(ContextButtonBehavior),
                                                       new System.Windows.PropertyMetadata(null));

        public static readonly System.Windows.DependencyProperty CommandParameterProperty =
            System.Windows.DependencyProperty.Register("CommandParameter", typeof(object),
                                                       typeof(ContextButtonBehavior), new System.Windows.PropertyMetadata(null));

        public static readonly System.Windows.DependencyProperty CommandTargetProperty =
            System.Windows.DependencyProperty.Register("CommandTarget", typeof(object), typeof(ContextButtonBehavior),
                                                       new System.Windows.PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Click += AssociatedObject_Click;
            AssociatedObject.MouseRightButtonUp += AssociatedObject_MouseRightButtonUp;
        }

        protected override void OnDetaching()
        {
            // Removes the same two handlers before the base detach, while AssociatedObject is
            // still set.
            AssociatedObject.Click -= AssociatedObject_Click;
            AssociatedObject.MouseRightButtonUp -= AssociatedObject_MouseRightButtonUp;
            base.OnDetaching();
        }

        /// <summary>
        /// Does nothing when no command is bound or CanExecute(CommandParameter) returns false, so
        /// a bound but disabled command is silently skipped.
        /// </summary>
        private void AssociatedObject_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        private void AssociatedObject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // While the context menu is showing, the click is left unhandled and no synthetic
            // right-button event is produced.
            if (AssociatedObject.ContextMenu != null && AssociatedObject.ContextMenu.IsOpen)
                return;
            // Marking the click handled stops ordinary Click handlers further along the route from
            // seeing it.
            e.Handled = true;

            // Environment.TickCount is the event timestamp and Right is the changed button. Source
            // is the clicked button, so the event is routed from there.
            var eventArgs = new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, System.Windows.Input.MouseButton.Right)
            {
                RoutedEvent = Mouse.MouseUpEvent,
                Source = sender
            };

            // ProcessInput pushes the synthetic mouse-up through the normal input pipeline. It is
            // raised as if the right button had been released over this button.
            InputManager.Current.ProcessInput(eventArgs);
        }
    }
}
