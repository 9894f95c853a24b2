// The strings of the code's resource class (the original .resx is not in the code base).
namespace Melnotro.ExtensibleLibraries.Wpf.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Melnotro.ExtensibleLibraries.Wpf.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string UIAction_EntityAdd => ResourceManager.GetString("UIAction_EntityAdd", Culture);
        internal static string UIAction_EntityUpdate => ResourceManager.GetString("UIAction_EntityUpdate", Culture);
        internal static string UIAction_EntityDeleteSingle => ResourceManager.GetString("UIAction_EntityDeleteSingle", Culture);
        internal static string UIAction_EntityDeleteMany => ResourceManager.GetString("UIAction_EntityDeleteMany", Culture);
        internal static string Confirmation_DeleteSingleEntity => ResourceManager.GetString("Confirmation_DeleteSingleEntity", Culture);
        internal static string Confirmation_DeleteManyEntities => ResourceManager.GetString("Confirmation_DeleteManyEntities", Culture);
        internal static string Confirmation_SaveChangesOnWindowClosing => ResourceManager.GetString("Confirmation_SaveChangesOnWindowClosing", Culture);
        internal static string Validation_DuplicatePropertyDisplayName => ResourceManager.GetString("Validation_DuplicatePropertyDisplayName", Culture);
        internal static string UIAction_ModifyTypeProperties => ResourceManager.GetString("UIAction_ModifyTypeProperties", Culture);
        internal static string Confirmation_SettingsApplyChangesOnDialogClosing => ResourceManager.GetString("Confirmation_SettingsApplyChangesOnDialogClosing", Culture);
        internal static string UIAction_EntityTypeChange => ResourceManager.GetString("UIAction_EntityTypeChange", Culture);
        internal static string UIAction_EntityPropertyChange => ResourceManager.GetString("UIAction_EntityPropertyChange", Culture);
    }
}
