/*
 * Holds the user name and password for basic authentication as bindable properties, raising change
 * notifications through the base class's Set; the password starts as an empty SecureString and the
 * user name as an empty string.
 */
using System.Security;
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class BasicAuthViewModel : NotifyPropertyChangedBase, IBasicAuthViewModel
    {
        private SecureString password = new SecureString();
        private string userName = string.Empty;

        public SecureString Password
        {
            get { return password; }
            set { Set(ref password, value); }
        }

        public string UserName
        {
            get { return userName; }
            set { Set(ref userName, value); }
        }
    }
}
