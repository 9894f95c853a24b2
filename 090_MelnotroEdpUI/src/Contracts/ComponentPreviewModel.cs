using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.UI.Contracts
{
    /// <summary>
    /// The details found for a component's preview, or the message of the failure that stopped it.
    /// </summary>
    public class ComponentPreviewModel
    {
        public ComponentPreviewModel(ComponentDetails componentDetails, string errorMessage)
        {
            ComponentDetails = componentDetails;
            ErrorMessage = errorMessage;
        }

        public ComponentDetails ComponentDetails { get; }

        public string ErrorMessage { get; }

        public bool IsSuccess => string.IsNullOrEmpty(ErrorMessage);

        public bool IsLoaded => ComponentDetails != null;
    }
}
