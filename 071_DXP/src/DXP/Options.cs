using System.Runtime.InteropServices;
using System.Windows.Forms;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Reads and writes the settings files of an options page; the pages that keep settings
    /// override it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class OptionsFormDataManager : IOptionsFormDataManager
    {
        public virtual void LoadSettingsFromFiles(RT_CommonInterfaces.IStrings argSettingsFiles, string argDocumentsInstallPath)
        {
        }

        public virtual void LoadSettingsFromPreR10DXPPrefs(string argRegistryPath, string argExtractedPath)
        {
        }

        public virtual void LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
        }

        public virtual void SaveSettingsToFiles(RT_CommonInterfaces.IStrings argSettingsFiles)
        {
        }
    }

    /// <summary>
    /// The form of a page in the host's Preferences dialog. It tracks whether the user changed
    /// something; PostEditControls (OK/Apply) and SetDefaultState end an edit.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class OptionsForm : Form, IOptionsPage
    {
        private IOptionsFormDataManager dataManager;
        private bool modified;

        public OptionsForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
        }

        public virtual bool GetModified()
        {
            return modified;
        }

        protected void SetModified()
        {
            modified = true;
        }

        protected virtual void ClearModified()
        {
            modified = false;
        }

        public virtual void SetDefaultState()
        {
            ClearModified();
        }

        public virtual void PostEditControls()
        {
            ClearModified();
        }

        /// <summary>
        /// Highlights the words of the dialog's search box on the page.
        /// </summary>
        public virtual void SetKeywords(string argCommaList)
        {
        }

        public IOptionsFormDataManager OptionsFormDataManager()
        {
            return dataManager ?? (dataManager = CreateDataManager());
        }

        protected virtual IOptionsFormDataManager CreateDataManager()
        {
            return new OptionsFormDataManager();
        }
    }

    /// <summary>
    /// An options page as the host sees it (the view the host's preferences show): its form does
    /// the work.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class OptionsPage : IOptionsPage, IDocumentOptionsView
    {
        public OptionsPage(OptionsForm argForm)
        {
            Form = argForm;
        }

        public OptionsForm Form { get; }

        public virtual bool GetModified()
        {
            return Form.GetModified();
        }

        public virtual IOptionsFormDataManager OptionsFormDataManager()
        {
            return Form.OptionsFormDataManager();
        }

        public virtual void PostEditControls()
        {
            Form.PostEditControls();
        }

        public virtual void SetDefaultState()
        {
            Form.SetDefaultState();
        }
    }
}
