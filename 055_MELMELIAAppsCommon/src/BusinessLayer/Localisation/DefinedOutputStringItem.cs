/*
 * Groups one or two output strings under a display name and a description. Whether the second
 * string is set decides both IsTwoStringItem and whether OutputStrings yields one entry or two.
 */
using System.Collections.Generic;

using MELMELIA.AppsCommon.Properties;

namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
    public class DefinedOutputStringItem
    {
        public string Name { get; init; }

        public string Description { get; init; }

        public DefinedOutputStringSubItem FirstOutputString { get; init; }

        public DefinedOutputStringSubItem SecondOutputString { get; init; }

        public bool IsTwoStringItem => SecondOutputString != null;

        /// <summary>
        /// Always yields FirstOutputString first, even when it is null, then yields
        /// SecondOutputString only when it is set.
        /// </summary>
        public IEnumerable<DefinedOutputStringSubItem> OutputStrings
        {
            get
            {
                yield return FirstOutputString;
                if (SecondOutputString != null)
                    yield return SecondOutputString;
            }
        }

        /// <summary>
        /// In the single-string form SecondOutputString stays null, so IsTwoStringItem is false.
        /// </summary>
        public DefinedOutputStringItem(string name, string description, DefinedOutputStringSubItem subItem)
        {
            Name = name;
            Description = description;
            FirstOutputString = subItem;
        }

        public DefinedOutputStringItem(string name, string description, DefinedOutputStringSubItem subItem1,
            DefinedOutputStringSubItem subItem2)
        {
            Name = name;
            Description = description;
            FirstOutputString = subItem1;
            SecondOutputString = subItem2;
        }
    }
}
