/*
 * Lets a host application show the crash-report dialog in-process. The constructor copies the
 * supplied files and sets AppName to the running executable's file name, and the caller may then
 * change the text properties. Send turns each file into a FileItem with its delete flag, builds
 * the same main view as the standalone program, and shows it modally over the owner window.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.CrashReporter.Model;
using MELMELIA.CrashReporter.Presenter;
using MELMELIA.CrashReporter.View;

namespace MELMELIA.CrashReporter
{
    public class ErrorReport : IErrorReport
    {
        public string AppName { get; set; }

        public string Message { get; set; }

        public string SubHeading { get; set; }

        public string EmailSubject { get; set; }
        
        public bool EnableAppRestart { get; set; }
        
        private IWin32Window m_owner;
        private readonly List<ErrorReportFile> m_files;

        public ErrorReport(IWin32Window owner, IEnumerable<ErrorReportFile> files)
        {
            m_owner = owner;
            // Copied into a new list, so later changes to the caller's collection do not reach the
            // report.
            m_files = new List<ErrorReportFile>(files);

            string exePath = Process.GetCurrentProcess().MainModule.FileName;
            AppName = Path.GetFileName(exePath);
        }

        public ErrorReport(IWin32Window owner, params ErrorReportFile[] files)
            : this(owner, files.AsEnumerable())
        { 
        }

        public bool Send()
        {
            // The fourth argument (Details) is null, so the details text starts empty.
            UiParams uiParams = new UiParams(AppName, Message, SubHeading, null, EmailSubject, EnableAppRestart);

            IEnumerable<FileItem> fileItems = m_files.Select(f => new FileItem(f.Filename, f.DeleteAfterSend));
            
            MainView mainView = Program.CreateMainView(fileItems, uiParams);
            mainView.StartPosition = FormStartPosition.CenterParent;
            mainView.ShowDialog(m_owner);
            
            // True only when the dialog was closed with OK.
            return mainView.DialogResult == DialogResult.OK;
        }
    }
}
