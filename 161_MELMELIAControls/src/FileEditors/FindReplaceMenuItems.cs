using System.Windows.Forms;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// The "Find and Replace" entry of an editor's Edit menu: find, find next, replace and find in
    /// project on the editor last set.
    /// </summary>
    public class FindReplaceMenuItems : ToolStripMenuItem
    {
        private EditorBase m_editor;

        public FindReplaceMenuItems()
            : base("&Find and Replace")
        {
            DropDownItems.Add(new ToolStripMenuItem("&Find...", null, (s, e) => m_editor?.ShowFind(), Keys.Control | Keys.F));
            DropDownItems.Add(new ToolStripMenuItem("Find &Next", null, (s, e) => m_editor?.FindNext(), Keys.F3));
            DropDownItems.Add(new ToolStripMenuItem("&Replace...", null, (s, e) => m_editor?.ShowReplace(), Keys.Control | Keys.H));
            DropDownItems.Add(new ToolStripMenuItem("Find in &Project...", null, (s, e) => m_editor?.ShowFindInProject(), Keys.Control | Keys.Shift | Keys.F));
        }

        /// <summary>The editor the commands act on; none act while it is null.</summary>
        public void SetEditor(EditorBase editor)
        {
            m_editor = editor;
            Enabled = editor != null;
        }
    }
}
