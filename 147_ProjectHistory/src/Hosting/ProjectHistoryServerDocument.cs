/*
 * Host document for one project's history page. Its caption is PanelCaptionFormat filled with the
 * project file name, and it creates and registers a single view whose editor form holds the
 * browser. There is nothing to read or write, so load and save report success without touching
 * files.
 */
using System.Runtime.InteropServices;
using DXP;

namespace ProjectHistory.Hosting
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class ProjectHistoryServerDocument : ServerDocument, System.IDisposable
    {
        public ProjectHistoryServerDocument(IServerModule argServerModule, string kind, ProjectInfo projectInfo, X2Interactor interactor)
            : base(argServerModule, kind, string.Format(LocalizedStrings.PanelCaptionFormat, projectInfo.FileName))
        {
            X2Interactor = interactor;
            ProjectInfo = projectInfo;
            View = new ProjectHistoryServerDocumentView(Constants.DocumentKLind, this);
            AddView(View);
        }

        public ProjectInfo ProjectInfo { get; }
        public X2Interactor X2Interactor { get; }
        public ProjectHistoryServerDocumentView View { get; private set; }

        protected override bool FileLoad()
        {
            return true;
        }

        protected override bool FileSave(string argKind)
        {
            return true;
        }

        /// <summary>
        /// Disposing the view's form also disposes the browser view model that the form owns.
        /// </summary>
        public void Dispose()
        {
            View.Frm.Dispose();
        }
    }
}
