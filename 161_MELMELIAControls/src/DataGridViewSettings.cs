using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using MELMELIA.Serialization;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Column widths are stored by column index, not by name.
    /// </summary>
    public class DataGridViewSettings
    {
        [XmlArray]
        public int[] ColumnWidths { get; set; }

        /// <summary>
        /// Assumed that if columns have been added, removed from datagridview, then it resets the loading
        /// of the settings for the datagridview.  (We open a text file as a datagridview and then open a database and
        /// as the same Open method has been called, there has also already been a new instance of settings.)
        /// </summary>
        public void ApplyTo(DataGridView dataGridView)
        {
            if (this.ColumnWidths == null)
            {
                return;
            }

            foreach (var c in dataGridView.Columns.OfType<DataGridViewColumn>())
            {
                // Columns beyond the stored array keep their current width, and extra stored
                // widths are ignored. Three stored widths applied to five columns set only columns
                // 0 to 2.
                if (c.Index < ColumnWidths.Length)
                {
                    c.Width = ColumnWidths[c.Index];
                }
            }
        }

        public static DataGridViewSettings Read(DataGridView dataGridView)
        {
            var settings = new DataGridViewSettings
            {
                ColumnWidths = new int[dataGridView.Columns.Count]
            };

            foreach (var c in dataGridView.Columns.OfType<DataGridViewColumn>())
            {
                settings.ColumnWidths[c.Index] = c.Width;
            }
            return settings;
        }

        public static DataGridViewSettings FromXElement(XElement settings)
        {
            // A missing element gives null, not empty settings.
            if (settings == null)
            {
                return null;
            }
            return settings.Deserialize<DataGridViewSettings>();
        }
    }
}
