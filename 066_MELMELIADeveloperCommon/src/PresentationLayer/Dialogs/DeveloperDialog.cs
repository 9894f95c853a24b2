using MELMELIA.Controls;
using MELMELIA.DeveloperCommon.BusinessLayer.Settings;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Base form used for all Casir forms
    /// </summary>
    public class DeveloperDialog : XJDialog
    {
        /// <inheritdoc />
        public DeveloperDialog() : base(new DeveloperFormSettings())
        {
        }
    }
}
