/*
 * Provides a BSDL information list row that carries an item type and passes itself to a visitor's
 * Visit.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BsdlLibrary.Controllers
{
    internal class BsdlInfoRow : ListViewRow, IBsdlListViewModel
    {
        public BsdlInfoListViewItemType Type { get; set; }
        /// <summary>
        /// Forwards to the enumerable constructor, so Type is set to Default here too.
        /// </summary>
        public BsdlInfoRow(params string[] rowData) : this(rowData.AsEnumerable())
        {
        }

        public BsdlInfoRow(IEnumerable<string> rowData) : base(rowData)
        {
            Type = BsdlInfoListViewItemType.Default;
        }

        public void Accept(IBsdlVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
