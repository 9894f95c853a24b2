using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.Controls.Lists
{
    /// <summary>A list view showing the rows and columns of a list view model, rebuilt when the model changes.</summary>
    public class ModelListView : MELMELIAListView
    {
        private IListViewModel m_model;

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public IListViewModel Model
        {
            get => m_model;
            set
            {
                if (m_model != null)
                {
                    m_model.RowsAdded -= Model_Changed;
                    m_model.RowsRemoved -= Model_Changed;
                    m_model.RowsModified -= Model_Changed;
                    m_model.Reload -= Model_Changed;
                }
                m_model = value ?? throw new ArgumentNullException();
                m_model.RowsAdded += Model_Changed;
                m_model.RowsRemoved += Model_Changed;
                m_model.RowsModified += Model_Changed;
                m_model.Reload += Model_Changed;
                Populate();
            }
        }

        private void Model_Changed(object sender, EventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new Action(Populate));
            else
                Populate();
        }

        private void Populate()
        {
            using (GetUpdater())
            {
                Items.Clear();
                // A model without columns keeps the columns the view was designed with.
                if (m_model.Columns != null && m_model.Columns.Any())
                {
                    Columns.Clear();
                    Columns.AddRange(m_model.Columns.Select(c => new ColumnHeader { Text = c.Name, Tag = c.Tag }).ToArray());
                }
                Items.AddRange(m_model.Rows.Select(r => new MELMELIAListViewItem(r.RowData.ToArray())
                {
                    IsFlagged = r.FlagItem,
                    IsDimmed = r.DimItem,
                    Name = r.Name,
                    Tag = r.Tag
                }).ToArray());
            }
        }
    }
}
