/*
 * Abstract base that holds a name, fixed after construction, and a replaceable list of
 * string-array rows.
 */
using System.Collections.Generic;

namespace MelnotroCollection
{
    abstract class Spisok
    {
        #region Variables
        public List<string[]> elements
        {
            get { return razdel_elements; }
            set { razdel_elements = value; }
        }

        public string Name { get { return name; } }
        private List<string[]> razdel_elements;
        private string name = "";
        #endregion

        public Spisok(string name, List<string[]> elements)
        {
            this.name = name;
            // Keeps the caller's list reference, not a copy, so edits show up on both sides.
            this.elements = elements;
        }
    }
}
