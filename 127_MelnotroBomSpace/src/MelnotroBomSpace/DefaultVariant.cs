/*
 * A list variant that, on construction, collects the UniqueID value of every element row that
 * contains no "@". The result is exposed as UIDs. Documents starts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelnotroBomSpace
{
    class DefaultVariant : SpisokSpace.Spisok
    {
        private string[] uniqu_id;
        public string[] UIDs { get { return uniqu_id; } }
        public List<string[]> Documents { get { return documents; } }
        private string[] GetUIGes()
        {
            List<string> uids = new List<string>();
            foreach (string[] row in this.elements)
            {
                // The column is found by name in tags_attributes. If "UniqueID" is missing there,
                // IndexOf gives -1 and indexing the row throws.
                if (row[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "UniqueID")].IndexOf("@") == -1)
                {
                    uids.Add(row[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "UniqueID")]);
                }
            }
            return (uids.ToArray());
        }
        private List<string[]> documents = new List<string[]>();

        public DefaultVariant(string name, List<string[]> elements) : base(name, elements)
        {
            // Computed once here, so later changes to elements do not refresh UIDs.
            uniqu_id = GetUIGes();
        }
    }
}
