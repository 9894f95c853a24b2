using System.Resources;

namespace Melnotro.PCBLIB.DocumentViews.Properties
{
    /// <summary>The part's strings.</summary>
    internal static class Resources
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Melnotro.PCBLIB.DocumentViews.Properties.Resources", typeof(Resources).Assembly);

        internal static string MenuItem_Paste => ResourceManager.GetString(nameof(MenuItem_Paste));
        internal static string MenuItem_PasteFormatString => ResourceManager.GetString(nameof(MenuItem_PasteFormatString));
        internal static string MenuItem_UpdatePCBWith => ResourceManager.GetString(nameof(MenuItem_UpdatePCBWith));
        internal static string MenuItem_UpdatePCBWithSelected => ResourceManager.GetString(nameof(MenuItem_UpdatePCBWithSelected));
    }
}
