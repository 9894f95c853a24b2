using System.Security;
using Melnotro.Controls.Wpf;

namespace ComponentSync.Server.ViewModels
{
    /// <summary>
    /// The password entered for the Windows account the scheduled synchronization runs as.
    /// </summary>
    public class AccountPasswordViewModel : NotifyPropertyChangedBase
    {
        public SecureString Password { get; set; }
    }
}
