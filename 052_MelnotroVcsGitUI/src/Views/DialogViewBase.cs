/*
 * Base window for the Git dialog views, centred on screen when opened.
 */
using System.Windows;

namespace Melnotro.Vcs.Git.UI.Views
{
    public abstract class DialogViewBase : Melnotro.Controls.Wpf.Window
    {
        public DialogViewBase()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
