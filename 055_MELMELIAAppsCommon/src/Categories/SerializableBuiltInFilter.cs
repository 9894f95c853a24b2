/*
 * XML form of a BuiltInFilter with a BuiltInFilter root element, holding the filter type, its
 * regex and a dictionary of BOM field regexes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.Categories
{
    [Serializable]
    [XmlRoot("BuiltInFilter")]
    public class SerializableBuiltInFilter
    {
        [XmlElement]
        public BuiltInFilterType Type { get; set; }

        [XmlElement]
        public string Regex { get; set; }

        /// <summary>
        /// BuiltInFilter's constructor reads this into a Description entry, but ToSerializable
        /// never sets it. DefaultValue("") lets XmlSerializer omit the element when it is empty.
        /// </summary>
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string BomDescRegex { get; set; }

        /// <summary>
        /// Read into a Value entry the same way, and never written by ToSerializable.
        /// </summary>
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string BomValueRegex { get; set; }

        public SerializableDictionary<BomField, BomFieldRegex> BomRegexFilters { get; set; } = new SerializableDictionary<BomField, BomFieldRegex>();
    }
}
