/*
 * Exposes the appSettings section of the process's configuration file, read through
 * ConfigurationManager, behind the IAppConfig interface.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace MELMELIA.Common
{
    public class AppConfig : IAppConfig
    {
        public NameValueCollection AppSettings
        {
            get
            {
                return ConfigurationManager.AppSettings;
            }
        }
    }
}
