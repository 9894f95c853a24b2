using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MELMELIA.AppsCommon.Properties
{
    /// <summary>
    /// The part's resources. Its images and icons are not in the code base: they are blank placeholders
    /// of the usual sizes. Texts and the log-file key come from the (empty) resource table. The net
    /// category patterns and suggested-filter names are public: the developer parts (066) fall back on
    /// the patterns, and their uncategorised devices selector finds its reason columns by the names.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager =>
            s_resourceManager ??= new ResourceManager("MELMELIA.AppsCommon.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string All_Boards_Text => ResourceManager.GetString("All_Boards_Text", Culture);
        internal static Bitmap AnalyserOnMenu => new Bitmap(16, 16);
        internal static string ConstantPinScreen_CompleteChain => ResourceManager.GetString("ConstantPinScreen_CompleteChain", Culture);
        internal static string ConstantPinScreen_IncompleteChain => ResourceManager.GetString("ConstantPinScreen_IncompleteChain", Culture);
        internal static string Error_ProjectNotFound => ResourceManager.GetString("Error_ProjectNotFound", Culture);
        internal static string Explorer_ConnectionsFrom => ResourceManager.GetString("Explorer_ConnectionsFrom", Culture);
        internal static string Explorer_LogicBlocksConnectedTo => ResourceManager.GetString("Explorer_LogicBlocksConnectedTo", Culture);
        internal static string Filter_SugestedIgnoreCapacitors => ResourceManager.GetString("Filter_SugestedIgnoreCapacitors", Culture);
        internal static string Filter_SuggestedBiasTermResistorPacks => ResourceManager.GetString("Filter_SuggestedBiasTermResistorPacks", Culture);
        internal static string Filter_SuggestedBiasTermResistors => ResourceManager.GetString("Filter_SuggestedBiasTermResistors", Culture);
        internal static string Filter_SuggestedCouplingCapacitors => ResourceManager.GetString("Filter_SuggestedCouplingCapacitors", Culture);
        internal static string Filter_SuggestedDiffTermResistors => ResourceManager.GetString("Filter_SuggestedDiffTermResistors", Culture);
        internal static string Filter_SuggestedDiodes => ResourceManager.GetString("Filter_SuggestedDiodes", Culture);
        internal static string Filter_SuggestedFerriteBeads => ResourceManager.GetString("Filter_SuggestedFerriteBeads", Culture);
        internal static string Filter_SuggestedFuses => ResourceManager.GetString("Filter_SuggestedFuses", Culture);
        internal static string Filter_SuggestedInductors => ResourceManager.GetString("Filter_SuggestedInductors", Culture);
        internal static string Filter_SuggestedOtherCapacitors => ResourceManager.GetString("Filter_SuggestedOtherCapacitors", Culture);
        public static string Filter_SuggestedOtherResistorPacks => ResourceManager.GetString("Filter_SuggestedOtherResistorPacks", Culture);
        public static string Filter_SuggestedOtherResistors => ResourceManager.GetString("Filter_SuggestedOtherResistors", Culture);
        internal static string Filter_SuggestedPullResistorPacks => ResourceManager.GetString("Filter_SuggestedPullResistorPacks", Culture);
        internal static string Filter_SuggestedPullResistors => ResourceManager.GetString("Filter_SuggestedPullResistors", Culture);
        internal static string Filter_SuggestedSeriesResistorPacks => ResourceManager.GetString("Filter_SuggestedSeriesResistorPacks", Culture);
        internal static string Filter_SuggestedSeriesResistors => ResourceManager.GetString("Filter_SuggestedSeriesResistors", Culture);
        public static string Filter_SuggestedUnfittedDevices => ResourceManager.GetString("Filter_SuggestedUnfittedDevices", Culture);
        internal static string Message_Testing_Failed => ResourceManager.GetString("Message_Testing_Failed", Culture);
        internal static string Message_Testing_Passed => ResourceManager.GetString("Message_Testing_Passed", Culture);
        internal static string Message_Testing_Stopped => ResourceManager.GetString("Message_Testing_Stopped", Culture);
        public static string Regex_Selector_GroundNet => ResourceManager.GetString("Regex_Selector_GroundNet", Culture);
        public static string Regex_Selector_PowerNet => ResourceManager.GetString("Regex_Selector_PowerNet", Culture);
        public static string Regex_Selector_TermRefNet => ResourceManager.GetString("Regex_Selector_TermRefNet", Culture);
        internal static string SimplePattern_Selector_Devices => ResourceManager.GetString("SimplePattern_Selector_Devices", Culture);
        internal static string SimplePattern_Selector_Connectors => ResourceManager.GetString("SimplePattern_Selector_Connectors", Culture);
        internal static string Status_ConstantPins_Added_Plural => ResourceManager.GetString("Status_ConstantPins_Added_Plural", Culture);
        internal static string Status_ConstantPins_Added_Singular => ResourceManager.GetString("Status_ConstantPins_Added_Singular", Culture);
        internal static string TooManyErrors => ResourceManager.GetString("TooManyErrors", Culture);
        internal static string UnknownLibraryName => ResourceManager.GetString("UnknownLibraryName", Culture);

        internal static byte[] LogFileKey => (byte[])ResourceManager.GetObject("LogFileKey", Culture);

        internal static Icon IconErrors => Icon.FromHandle(new Bitmap(16, 16).GetHicon());
        internal static Icon IconWarnings => Icon.FromHandle(new Bitmap(16, 16).GetHicon());
        internal static Bitmap add_code_file => new Bitmap(16, 16);
        internal static Bitmap chainview => new Bitmap(16, 16);
        internal static Bitmap delete_remove => new Bitmap(16, 16);
        internal static Bitmap edit => new Bitmap(16, 16);
        internal static Bitmap explore => new Bitmap(16, 16);
        internal static Bitmap layoutviewer => new Bitmap(16, 16);
        internal static Bitmap new_pin_or_bus => new Bitmap(16, 16);
        internal static Bitmap pinwatch => new Bitmap(16, 16);
        internal static Bitmap redo => new Bitmap(16, 16);
        internal static Bitmap reports => new Bitmap(16, 16);
        internal static Bitmap schemviewer => new Bitmap(16, 16);
        internal static Bitmap settings => new Bitmap(16, 16);
        internal static Bitmap truncate => new Bitmap(16, 16);
    }
}
