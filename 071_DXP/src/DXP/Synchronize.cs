using System;
using System.Windows;


namespace DXP
{
    /// <summary>
    /// Provides Run method to execute lia Delegate on Dispatcher.
    /// </summary>
    public static class Synchronize {

        /// <summary>
        /// Execute lia Delegate on Dispatcher.
        /// </summary>
        public static void Run(Action action) {
            // Without a WPF application there is no dispatcher, and the action runs directly on
            // the calling thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null) {
                action();
                return;
            }

            // Invoke blocks until the action finishes; a call made on the dispatcher thread runs
            // at once rather than deadlocking.
            dispatcher.Invoke(action);
        }

        public static T Run<T>(Func<T> func) {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null) {
                return func();
            }

            return dispatcher.Invoke(func);
        }
    }
}
