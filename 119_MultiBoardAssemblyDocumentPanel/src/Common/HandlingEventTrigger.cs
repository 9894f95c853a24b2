/*
 * Event trigger that marks routed events handled before running its actions, so handlers further
 * along the route that ignore handled events do not see them.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace MultiBoardAssembly.DocumentPanel.Common
{
    public class HandlingEventTrigger : System.Windows.Interactivity.EventTrigger
    {
		protected override void OnEvent(EventArgs eventArgs)
        {
            var routedEventArgs = eventArgs as RoutedEventArgs;
            if (routedEventArgs != null)
            {
                routedEventArgs.Handled = true;
            }
            base.OnEvent(eventArgs);
        }
    }
}
