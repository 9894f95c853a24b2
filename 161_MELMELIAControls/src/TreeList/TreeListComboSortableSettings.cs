using System.Xml.Linq;
using MELMELIA.Controls.Settings;
using MELMELIA.Serialization;

namespace MELMELIA.Controls.TreeList
{
    /// <summary>
    /// The column widths, hidden columns and sort order of a sortable tree list, as saved in a project's settings.
    /// </summary>
    public class TreeListComboSortableSettings : Settings.ListViewSettings
    {
        public TreeListComboSortableSettings()
        {
        }

        private TreeListComboSortableSettings(Settings.ListViewSettings other) : base(other)
        {
        }

        public static TreeListComboSortableSettings Read(TreeListComboSortable treeList)
        {
            return new TreeListComboSortableSettings(Settings.ListViewSettings.Read(treeList));
        }

        public static new TreeListComboSortableSettings FromXElement(XElement settings)
        {
            // A null element gives null settings rather than throwing.
            return settings?.Deserialize<TreeListComboSortableSettings>();
        }
    }
}
