using ScintillaNet.Find;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// Editor for BSDL files. The "bsdl" language name is passed to EditorBase.
    /// </summary>
    public class BSDLEditor : EditorBase
    {
        private const string Language = "bsdl";

        /// <summary>
        /// C# / .NET Constructor
        /// </summary>
        public BSDLEditor(FindReplace fr) : base(Language, fr)
        {
        }

        /// <summary>
        /// Constructor to be used by the designer.
        /// </summary>
        public BSDLEditor() : this(new MelmeliaFindReplace())
        {
            _ = Melmelia.InDesignMode;
        }

        /// <summary>
        /// Utility method to setup the scintilla editor control.
        /// </summary>
        protected override void SetupEditor()
        {
            base.SetupEditor();

            // Runs after the base setup.
            SetEditorSettings();
        }
    }
}
