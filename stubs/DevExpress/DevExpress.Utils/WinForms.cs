// Stand-in for DevExpress.Utils (WinForms): form base class, default look-and-feel and skin switches.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public bool UseWindowsXPTheme { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get; set; } = string.Empty;

        /// <summary>Switches to the named skin.</summary>
        public void SetSkinStyle(string skinName)
        {
            Style = LookAndFeelStyle.Skin;
            SkinName = skinName;
            UseWindowsXPTheme = false;
        }

        public event EventHandler StyleChanged;

        internal void RaiseStyleChanged() => StyleChanged?.Invoke(this, EventArgs.Empty);
    }

    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public interface ISupportLookAndFeel
    {
        UserLookAndFeel LookAndFeel { get; }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>Tells everything following the default look-and-feel that it changed.</summary>
        public static void ForceDefaultLookAndFeelChanged() => UserLookAndFeel.Default.RaiseStyleChanged();
    }
}

namespace DevExpress.Skins
{
    public partial class SkinManager
    {
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() => AllowFormSkins = true;

        public static void DisableFormSkins() => AllowFormSkins = false;
    }
}
