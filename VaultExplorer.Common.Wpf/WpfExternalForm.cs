using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace VaultExplorer.Common.Wpf
{
    /// <summary>A WPF view inside the WinForms form the host docks (as its external forms are).</summary>
    public class WpfExternalForm : DXP.ExternalForm
    {
        public WpfExternalForm(System.Windows.Controls.UserControl view)
            : base(CreateForm(view))
        {
            View = view;
        }

        public System.Windows.Controls.UserControl View { get; }

        private static Form CreateForm(System.Windows.Controls.UserControl view)
        {
            var form = new Form { FormBorderStyle = FormBorderStyle.None };
            form.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = view });
            return form;
        }
    }
}
