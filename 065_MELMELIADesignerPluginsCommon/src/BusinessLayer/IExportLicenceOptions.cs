/*
 * Supplies two link strings, one for support and one for evaluation.
 */
namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface IExportLicenceOptions {
        string SupportLink { get; }
        string EvaluationLink { get; }
    }
}
