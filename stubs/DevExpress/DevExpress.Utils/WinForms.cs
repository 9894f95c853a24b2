// Stand-in for DevExpress.Utils (WinForms): form base class, default look-and-feel and skin switches.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    internal class NsPlaceholder { }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public bool UseWindowsXPTheme { get; set; }

        public event EventHandler StyleChanged;

        internal void RaiseStyleChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);
    }

    public static class LookAndFeelHelper
    {
        /// <summary>Tells everything following the default look-and-feel that it changed.</summary>
        public static void ForceDefaultLookAndFeelChanged() => UserLookAndFeel.Default.RaiseStyleChanged();
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() => AllowFormSkins = true;
    }
}
