/*
 * Shows a library file's code in a read-only editor dialog. The constructor first sets up the
 * form, then creates the editor, wires it through the autowirer and fills the client area with it.
 * Populate loads code and display settings into that editor, SelectSearchResult hands a
 * find-in-files hit to it, and Escape closes the dialog.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ScintillaNet.Find;
using MELMELIA.Controls;
using MELMELIA.Controls.FileEditors;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.PresentationLayer.Controls.FileEditors;
using MELMELIA.DI;
using MELMELIA.IO;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
    /// <summary > Preview dialog for files from the program library window. </ summary >
    [Lifetime(Lifetime.InstancePerDependency)]
    public class PreviewLibraryFileDialog : XJDialog
    {
        #region Fields

        private XJEaseEditor m_editor;
        private IContainer components;
        #endregion Fields

        #region Constructor

        public PreviewLibraryFileDialog(FindReplace fr, IFormLayoutSettings layoutSettings, IAutowirer autowirer) 
            : base(layoutSettings)
        {
            InitializeComponent();
            SetupEditor(fr, autowirer);
        }

        #endregion Constructor

        #region Public methods

        /// <summary> Populates this window. </ summary >
        /// <param name = "code"> The code. </ param >
        /// <param name = "offset"> The offset. </ param >
        /// <param name = "settings"> The settings. </ param >
        /// <param name = "libraryFile"> The library file. </ param >
        public void Populate(string code,
            int offset,
            EditorSettings settings,
            LibraryFile libraryFile)
        {
            m_editor.SetEditorSettings();

            // Read-only is lifted while ConfigureEditor loads the code and restored right after,
            // so the preview ends up not editable.
            m_editor.IsReadOnly = false;

            // An empty Xje file object carries only the library file's name into the editor; the
            // code text itself is passed separately.
            var file = MelmeliaFile.GetEmptyFile(MelmeliaFileType.Xje);
            file.FileName = libraryFile.FileName;
            m_editor.ConfigureEditor(code, offset, file, false);
            m_editor.IsReadOnly = true;

            // Display toggles are applied after the editor is configured with the code.
            m_editor.ApplicationSettingsUpdated(settings.ViewWhiteSpace, settings.ViewLineNumbers, settings.WordWrap, settings.CodeFolding);
        }

        /// <summary> Selects a search result. </ summary >
        /// <param name = "result"> The result. </ param >
        public void SelectSearchResult(FindInFilesResultEventArgs result)
        {
            m_editor.SelectSearchResult(result);
        }

        #endregion Methods

        #region Private methods

        private void SetupEditor(FindReplace fr, IAutowirer autowirer)
        {
            // The autowirer wires the editor before it is added to the form's controls.
            m_editor = new XJEaseEditor(fr) { Dock = DockStyle.Fill };
            autowirer.Wire(m_editor);

            Controls.Add(m_editor);
        }

        private void PreviewLibraryFileDialogKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape reacts; KeyPreview, set in InitializeComponent, lets the form see keys
            // before the focused editor does.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(849, 583);
            KeyPreview = true;
            Name = "PreviewLibraryFileDialog";
            ShowIcon = false;
            Text = "PreviewLibraryFileDialog";
            KeyDown += PreviewLibraryFileDialogKeyDown;
            ResumeLayout(false);
        }
    }
    #endregion Private methods
}
