using System.Windows.Forms;

namespace MELMELIA.Controls.Settings
{
    /// <summary>A form that keeps the saved properties of its controls (see <see cref="FormSettings"/>).</summary>
    public interface IFormSettingsRoot
    {
        void SaveControlProperty(Control control, string propertyName, object value);

        void RestoreControlProperties(Control topControl);

        bool RestoreControlProperty(Control control, string propertyName);
    }
}
