/*
 * Shared display text; ReferencesViewModel shows this message when its offline check returns true.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class Constants
    {
        public const string ManagedOfflineText = "Data is not available in offline mode";
    }
}
