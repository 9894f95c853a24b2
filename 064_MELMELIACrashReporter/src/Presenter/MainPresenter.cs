using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using MELMELIA.CrashReporter.Model;

namespace MELMELIA.CrashReporter.Presenter
{
    /// <summary>How a report went out.</summary>
    enum SendMethod
    {
        Upload,
        Email
    }

    /// <summary>
    /// Builds the report (the included files plus the user's description) and sends it: uploaded when an
    /// upload address is configured, else as an Outlook e-mail to the support address; or saves it to a folder.
    /// </summary>
    class MainPresenter
    {
        private readonly List<FileItem> m_files;
        private readonly OutlookEmailService m_emailService;
        private readonly FileTransferService m_fileTransferService;
        private readonly HttpClientService m_httpClientService;
        private readonly ZipService m_zipService;
        private readonly UserRegistryConfigStore m_userConfig;
        private readonly AppConfigStore m_appConfig;

        public UiParams Params { get; }

        public MainPresenter(IEnumerable<FileItem> files, OutlookEmailService emailService, FileTransferService fileTransferService,
            HttpClientService httpClientService, ZipService zipService, UserRegistryConfigStore userConfig, AppConfigStore appConfig,
            UiParams parameters)
        {
            m_files = files.ToList();
            m_emailService = emailService;
            m_fileTransferService = fileTransferService;
            m_httpClientService = httpClientService;
            m_zipService = zipService;
            m_userConfig = userConfig;
            m_appConfig = appConfig;
            Params = parameters;
        }

        public IEnumerable<FileItem> IncludedFiles => m_files.Where(f => f.Included);

        public string UserName => m_userConfig.UserName;

        public string UserEmail => m_userConfig.UserEmail;

        public bool CanSend => m_httpClientService.CanUpload || (m_appConfig.SupportEmailAddress != null && m_emailService.IsAvailable);

        public SendMethod Send(string details, string userName, string userEmail)
        {
            m_userConfig.UserName = userName;
            m_userConfig.UserEmail = userEmail;

            string report = m_zipService.CreateZip(IncludedFiles.Select(f => f.FullPath), Describe(details, userName, userEmail));
            try
            {
                if (m_httpClientService.CanUpload)
                {
                    m_httpClientService.Upload(report, new Dictionary<string, string>
                    {
                        { "appname", Params.AppName },
                        { "name", userName },
                        { "email", userEmail },
                        { "details", details },
                    });
                    DeleteTemporaryFiles();
                    m_fileTransferService.Delete(new[] { report });
                    return SendMethod.Upload;
                }

                if (m_appConfig.SupportEmailAddress == null)
                {
                    throw new InvalidOperationException("Neither an upload address nor a support e-mail address is configured.");
                }

                // The zip stays behind as the e-mail's attachment.
                m_emailService.Send(m_appConfig.SupportEmailAddress, Params.EmailSubject ?? Params.AppName + " error report",
                    Describe(details, userName, userEmail), report);
                DeleteTemporaryFiles();
                return SendMethod.Email;
            }
            catch
            {
                m_fileTransferService.Delete(new[] { report });
                throw;
            }
        }

        /// <summary>Saves the report zip into the folder; returns its path.</summary>
        public string Save(string details, string userName, string userEmail, string folder)
        {
            string report = m_zipService.CreateZip(IncludedFiles.Select(f => f.FullPath), Describe(details, userName, userEmail));
            try
            {
                string saved = m_fileTransferService.Save(report, folder);
                DeleteTemporaryFiles();
                return saved;
            }
            finally
            {
                m_fileTransferService.Delete(new[] { report });
            }
        }

        public void RestartApplication()
        {
            if (Params.EnableAppRestart && !string.IsNullOrEmpty(Params.AppName))
            {
                Process.Start(Params.AppName);
            }
        }

        private void DeleteTemporaryFiles()
        {
            m_fileTransferService.Delete(m_files.Where(f => f.DeleteAfterSend).Select(f => f.FullPath));
        }

        private string Describe(string details, string userName, string userEmail)
        {
            var text = new StringBuilder();
            text.AppendLine("Application: " + Params.AppName);
            text.AppendLine("Message: " + Params.Message);
            text.AppendLine("Name: " + userName);
            text.AppendLine("E-mail: " + userEmail);
            text.AppendLine();
            text.AppendLine(details);
            return text.ToString();
        }
    }
}
