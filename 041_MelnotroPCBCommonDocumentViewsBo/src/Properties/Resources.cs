using System.Resources;

namespace Melnotro.PCB.Common.DocumentViews.Properties
{
    /// <summary>The part's strings (its resource class is not in the code base).</summary>
    public static class Resources
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Melnotro.PCB.Common.DocumentViews.Properties.Resources", typeof(Resources).Assembly);

        public static string Panel_BoardConfiguration => ResourceManager.GetString(nameof(Panel_BoardConfiguration));
        public static string Panel_PCBPadViaTemplates => ResourceManager.GetString(nameof(Panel_PCBPadViaTemplates));
    }
}
