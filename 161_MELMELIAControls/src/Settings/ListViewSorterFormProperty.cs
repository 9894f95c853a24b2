/*
 * Stores a list view sort order as a form property, XML-serialized under the root name
 * ListViewSorterFormProperty, with an empty constructor for deserialization.
 */
using System;
using System.Xml.Serialization;
using MELMELIA.Controls.Lists;

namespace MELMELIA.Controls.Settings
{
    [Serializable]
    [XmlRoot("ListViewSorterFormProperty")]
    public class ListViewSorterFormProperty : FormPropertyBase<ListViewSortOrder>
    {
        public ListViewSorterFormProperty()
        {
        }

        public ListViewSorterFormProperty(string control, string property, ListViewSortOrder val)
            : base(control, property, val, false)
        {
        }
    }
}
