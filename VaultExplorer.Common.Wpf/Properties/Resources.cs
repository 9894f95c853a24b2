// The explorer WPF library's user-interface texts.
namespace VaultExplorer.Common.Wpf.Properties
{
    public static class Resources
    {
        public static string Text_PleaseWait => "Please wait...";
        public static string Column_RequestId => "Request ID";
        public static string Column_RequiredToDate => "Required To Date";
        public static string Column_Manufacturer => "Manufacturer";
        public static string Column_ManufacturerPartNumbers => "Manufacturer Part Numbers";
        public static string Column_Description => "Description";
        public static string Column_CreatedBy => "Created By";
        public static string Column_CreatedAt => "Created At";
        public static string Column_Assignee => "Assignee";
        public static string Column_State => "State";
        public static string Column_ComponentType => "Component Type";
        public static string Message_TaskServiceIsNotInitialized => "The task service is not initialized.";
    }
}
