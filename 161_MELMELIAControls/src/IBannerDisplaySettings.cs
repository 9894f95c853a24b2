/*
 * Banner properties and project variant state, with a change event and a method to announce
 * changes.
 */
namespace MELMELIA.Controls
{
    public interface IBannerDisplaySettings
    {
        BannerProperties Properties { get; }
        bool IsParentProject { get; }
        bool IsVariantProject { get; }
        string VariantName { get; }
        event System.EventHandler SettingsUpdated;
        void NotifySettingsHaveChanged();
    }
}
