using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// Support and evaluation links of this extension, shown when exporting finds no licence.
    /// </summary>
    internal class ExportLicenceOptions : IExportLicenceOptions
    {
        public string SupportLink => @"https://www.vendor.example/contact/support-dft-assistant/?source=melnotro-plugin";

        public string EvaluationLink => @"https://www.vendor.example/free-trial/?source=melnotro-plugin";
    }
}
