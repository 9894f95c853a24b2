using MELMELIA.Common;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>
    /// The reporter's app.config settings: where reports are uploaded to and e-mailed to.
    /// </summary>
    public class AppConfigStore
    {
        private readonly IAppConfig m_appConfig;

        public AppConfigStore(IAppConfig appConfig)
        {
            m_appConfig = appConfig;
        }

        /// <summary>The HTTP address reports are posted to; null when none is configured.</summary>
        public string UploadAddress => Get("UploadAddress");

        /// <summary>The support address reports are e-mailed to; null when none is configured.</summary>
        public string SupportEmailAddress => Get("SupportEmailAddress");

        private string Get(string key)
        {
            string value = m_appConfig.AppSettings?[key];
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }
    }
}
