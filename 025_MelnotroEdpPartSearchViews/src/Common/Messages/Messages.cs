namespace Melnotro.Edp.PartSearch.Views.Common.Messages
{
    /// <summary>
    /// Sent when the parameters a supplier-links view offers have changed.
    /// </summary>
    public class SupplierLinkParametersChangedMessage
    {
        public SupplierLinkParametersChangedMessage(IParameterSetProvider provider)
        {
            Provider = provider;
        }

        public IParameterSetProvider Provider { get; }
    }

    /// <summary>
    /// Sent when the part search settings were saved.
    /// </summary>
    public class SearchSettingsUpdatedMessage
    {
        public bool PresentationOptionsUpdated { get; set; }
    }
}
