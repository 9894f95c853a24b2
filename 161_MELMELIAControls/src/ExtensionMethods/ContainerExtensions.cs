/*
 * Runs an action on each control directly in a control collection whose runtime type is T and
 * skips the rest; nested children are not visited.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls.ExtensionMethods
{
    public static class ContainerExtensions
    {
        public static void ForEach<T>(this Control.ControlCollection collection, Action<T> doThis) where T : Control
        {
            foreach (var control in collection)
            {
                if (control is T t)
                {
                    doThis(t);
                }
            }
        }
    }
}
