/*
 * Declares two user-scoped settings file identifiers, one for docking layout and one for form
 * properties, named "Layout" and "Forms".
 */
using MELMELIA.Controls.Settings;
using MELMELIA.Settings;

namespace MELMELIA.BelriTix.Business.Settings
{
  internal static class SettingsFile
  {
    public static readonly SettingsFileId<ApplicationDockingSettings> Layout = new SettingsFileId<ApplicationDockingSettings>("Layout", SettingsFileScope.User);
    public static readonly SettingsFileId<FormProperties> Forms = new SettingsFileId<FormProperties>("Forms", SettingsFileScope.User);
  }
}
