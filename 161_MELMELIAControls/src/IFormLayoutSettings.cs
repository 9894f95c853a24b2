/*
 * Saves and restores form bounds and individual control property values, and reads and writes them
 * through a settings file of FormProperties. It also tracks an expanded flag per ScreenCategory,
 * can be switched off through Enabled, and raises an event when its properties are cleared.
 */
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.Settings;

namespace MELMELIA.Controls
{
    public interface IFormLayoutSettings
    {
        bool Enabled { get; set; }
        IndexedProperty<ScreenCategory, bool> ScreenCategoryExpanded { get; }

        event System.EventHandler PropertiesCleared;

        void ClearProperties();
        void SaveFormBounds(Form form);
        void SaveControlProperty(Control control, string propertyName, object value);
        void RestoreFormProperties(Form form);
        void RestoreControlProperties(Control topControl);
        bool RestoreControlProperty(Control control, string propertyName);
        void Read(ISettingsFile<FormProperties> file);
        void Write(ISettingsFile<FormProperties> file);
    }
}
