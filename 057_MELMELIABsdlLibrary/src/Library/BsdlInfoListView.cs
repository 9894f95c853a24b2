using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BsdlLibrary.Library
{
    /// <summary>A custom cell of a device, clicked in the info pane.</summary>
    internal class CustomCellClickedEventArgs : EventArgs
    {
        public CustomCellClickedEventArgs(string cellDefinition, long deviceIdNo)
        {
            CellDefinition = cellDefinition;
            DeviceIdNo = deviceIdNo;
        }

        public string CellDefinition { get; }

        public long DeviceIdNo { get; }
    }

    /// <summary>
    /// The info pane of the library dialogs: name and value rows, where links and custom cells
    /// are shown in colour and raise an event when clicked. A custom cell counts as valid when its
    /// package file is found at the time of the click.
    /// </summary>
    internal class BsdlInfoListView : ModelListView, IBsdlVisitor
    {
        private readonly Dictionary<ListViewItem, BsdlInfoListViewItemType> m_types = new Dictionary<ListViewItem, BsdlInfoListViewItemType>();
        private IBsdlLibraryController m_controller;
        private ListViewItem m_visiting;

        public event EventHandler<CustomCellClickedEventArgs> ValidCustomCellClicked;

        public event EventHandler<CustomCellClickedEventArgs> InvalidCustomCellClicked;

        public event EventHandler<LinkClickedEventArgs> LinkClicked;

        public void SetController(IBsdlLibraryController controller)
        {
            m_controller = controller;
        }

        public new IListViewModel Model
        {
            get => base.Model;
            set
            {
                base.Model = value;
                m_types.Clear();
                int index = 0;
                foreach (var row in value.Rows)
                {
                    if (index >= Items.Count)
                        break;
                    if (row is IBsdlListViewModel infoRow)
                    {
                        m_visiting = Items[index];
                        infoRow.Accept(this);
                    }
                    index++;
                }
                m_visiting = null;
            }
        }

        void IBsdlVisitor.Visit(BsdlInfoRow row)
        {
            m_types[m_visiting] = row.Type;
            switch (row.Type)
            {
                case BsdlInfoListViewItemType.Link:
                case BsdlInfoListViewItemType.ValidCustomCell:
                    m_visiting.ForeColor = Color.Blue;
                    break;
                case BsdlInfoListViewItemType.InvalidCustomCell:
                    m_visiting.ForeColor = Color.Red;
                    break;
            }
        }

        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);
            ListViewItem item = SelectedItems.Cast<ListViewItem>().FirstOrDefault();
            if (item == null || !m_types.TryGetValue(item, out var type) || item.SubItems.Count < 2)
                return;

            string value = item.SubItems[1].Text;
            switch (type)
            {
                case BsdlInfoListViewItemType.Link:
                    LinkClicked?.Invoke(this, new LinkClickedEventArgs(value));
                    break;
                case BsdlInfoListViewItemType.ValidCustomCell:
                case BsdlInfoListViewItemType.InvalidCustomCell:
                    long deviceId = (long)item.Tag;
                    var args = new CustomCellClickedEventArgs(value, deviceId);
                    if (m_controller != null && DeviceInfo.PackageFound(m_controller, deviceId, value))
                        ValidCustomCellClicked?.Invoke(this, args);
                    else
                        InvalidCustomCellClicked?.Invoke(this, args);
                    break;
            }
        }
    }
}
