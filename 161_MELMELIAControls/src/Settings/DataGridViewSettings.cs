/*
 * Captures a grid's column widths by column position, reapplies them, and rebuilds itself from
 * serialized XML.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using MELMELIA.Serialization;

namespace MELMELIA.Controls.Settings;

public class DataGridViewSettings
{
	[XmlArray]
	public int[]? ColumnWidths { get; set; }

	public void ApplyTo(DataGridView dataGridView)
	{
		if (ColumnWidths == null)
		{
			return;
		}

		foreach (DataGridViewColumn col in dataGridView.Columns.OfType<DataGridViewColumn>())
		{
			// Widths are matched by column index, so columns beyond the saved array keep their
			// current width; for example, 3 saved widths on a 5-column grid leave columns 3 and 4
			// untouched.
			if (col.Index < ColumnWidths.Length)
			{
				col.Width = ColumnWidths[col.Index];
			}
		}
	}

	public static DataGridViewSettings Read(DataGridView dataGridView)
	{
		DataGridViewSettings t = new DataGridViewSettings
		{
			ColumnWidths = new int[dataGridView.Columns.Count]
		};

		DataGridViewSettings settings = t;

		foreach (DataGridViewColumn col in dataGridView.Columns.OfType<DataGridViewColumn>())
		{
			settings.ColumnWidths[col.Index] = col.Width;
		}

		return settings;
	}

	public static DataGridViewSettings? FromXElement(XElement? settings)
	{
		if (settings == null)
		{
			// A null element yields null rather than an empty settings object.
			return null;
		}

		return settings.Deserialize<DataGridViewSettings>();
	}
}
