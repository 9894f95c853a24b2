// The panels' user-interface texts (their resource table is not in the code base).
namespace Melnotro.EDITSCRIPT.ServerViews.Properties
{
    internal static class Resources
    {
        internal static string Panel_Breakpoints => "Breakpoints";
        internal static string Panel_CallStack => "Call Stack";
        internal static string Panel_WatchList => "Watches";
        internal static string Command_JumpToCode => "Jump to Code";
        internal static string Command_BreakPoint_Enabled => "Enabled";
        internal static string Command_BreakPoint_Delete => "Delete";
        internal static string Command_BreakPoint_ViewSource => "View Source";
        internal static string Command_BreakPoint_EditSource => "Edit Source";
        internal static string Command_BreakPoint_Properties => "Properties...";
        internal static string Command_BreakPoint_Add => "Add Breakpoint...";
        internal static string Command_BreakPoint_DeleteAll => "Delete All";
        internal static string Command_BreakPoint_EnableAll => "Enable All";
        internal static string Command_BreakPoint_DisableAll => "Disable All";
        internal static string String_ProcessNotAccessible => "<Process not accessible>";
    }
}
