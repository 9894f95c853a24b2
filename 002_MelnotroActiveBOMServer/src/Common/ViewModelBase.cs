/*
 * Common base for the server's view models, adding nothing to NotifyPropertyChangedBase.
 */
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class ViewModelBase : NotifyPropertyChangedBase
    {
    }
}
