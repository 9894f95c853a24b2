using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Melnotro.ActiveBOM.Server.Common
{
    /// <summary>
    /// A 50 ms timer polls the button state and runs the action once on the first tick after
    /// release.
    /// </summary>
    class MouseUpDeferred
    {
        /// <summary>
        /// Executes the provided action when the left mouse button is released if it currently pressed, otherwise executes it immediatly.
        /// </summary>
        /// <remarks>
        /// This method is useful for deferring the execution of actions that can cause system falsely realising that <see cref="MouseAction"/> happens
        /// while the left mouse button is pressed but has not been released.
        /// </remarks>
        public void Do(Action action)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                EventHandler onTick = (s, a) =>
                {
                    // The button is still held, so the timer keeps ticking.
                    if (Mouse.LeftButton == MouseButtonState.Pressed) return;

                    var timer = (DispatcherTimer)s;
                    timer.Stop();

                    action();
                };

                // Application.Current must not be null. Each call creates its own timer, so
                // several pending actions run in the order their timers fire.
                var dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(50), DispatcherPriority.Input, onTick, Application.Current.Dispatcher);
                dispatcherTimer.Start();
            }
            else
            {
                action();
            }
        }
    }
}
