/*
 * Lets a binding close a WPF window by setting an attached bool? property on it. The change
 * callback copies each new value into Window.DialogResult, which ends a window opened with
 * ShowDialog and becomes its return value.
 */
using System;
using System.Windows;

namespace Melnotro.Vcs.Git.UI.Common
{
    public class DialogResultAttachedProperty : DependencyObject
    {
        /// <summary>
        /// The default is null, so the callback runs only when a new value differs from the current
        /// one. Setting the same value twice has no effect the second time.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogResultAttachedProperty), new PropertyMetadata(null, OnDialogResultChanged));

        private static void OnDialogResultChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var dialog = dependencyObject as Window;
            // Attaching the property to anything other than a Window is silently ignored.
            if (dialog == null)
            {
                return;
            }
            dialog.DialogResult = (bool?)e.NewValue;
        }

        public static bool? GetDialogResult(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
            {
                throw new ArgumentNullException(nameof(dependencyObject));
            }

            return (bool?)dependencyObject.GetValue(DialogResultProperty);
        }

        /// <summary>
        /// The parameter is object, but SetValue accepts only bool or null here because the
        /// property is registered as bool?.
        /// </summary>
        public static void SetDialogResult(DependencyObject dependencyObject, object value)
        {
            if (dependencyObject == null)
            {
                throw new ArgumentNullException(nameof(dependencyObject));
            }

            dependencyObject.SetValue(DialogResultProperty, value);
        }
    }
}
