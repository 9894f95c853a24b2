/*
 * Root XML object for saved filter settings. It holds user net and device categories, built-in
 * filter entries, resistor and capacitor regexes, and the method for suggesting unfitted devices.
 * The constructor gives new objects empty lists rather than null. IsMigrated is runtime-only and
 * becomes true only through PostMigration.
 */
using System;
using MELMELIA.Collections;
using MELMELIA.Controls.Selectors;
using MELMELIA.ProjectClasses;
using MELMELIA.Serialization;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon.Categories
{
    [Serializable]
    [System.Xml.Serialization.XmlRoot("Filters")]
    public class SerializableFilters : ICanSerialize
    {
        [System.Xml.Serialization.XmlElement("NetFilters")]
        public SerializableList<SerializableCategory> NetCategories { get; set; }

        [System.Xml.Serialization.XmlElement("DeviceFilters")]
        public SerializableList<SerializableCategory> DeviceCategories { get; set; }

        [System.Xml.Serialization.XmlElement("BuiltInFilters")]
        public SerializableList<SerializableBuiltInFilter> BuiltInFilters { get; set; }

        /// <summary>
        /// Stored in XML under the ResistorRegEx element, not the property name.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ResistorRegEx")]
        public string RegistorRegEx { get; set; }

        [System.Xml.Serialization.XmlElement("ResistorBomDescRegEx")]
        public string ResistorBomDescRegex { get; set; }

        [System.Xml.Serialization.XmlElement("ResistorBomValueRegEx")]
        public string ResistorBomValueRegex { get; set; }

        [System.Xml.Serialization.XmlElement("CapacitorRegEx")]
        public string CapacitorRegEx { get; set; }

        /// <summary>
        /// Applies when the element is missing from the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SuggestUnfittedMethods")]
        public SuggestUnfittedMethod SuggestUnfittedMethods { get; set; } = SuggestUnfittedMethod.MissingFromEverywhere;

        /// <summary>
        /// XmlIgnore keeps this out of the file; PostMigration is the only shown code that sets it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsMigrated { get; private set; }

        public SerializableFilters()
        {
            NetCategories = new SerializableList<SerializableCategory>();
            DeviceCategories = new SerializableList<SerializableCategory>();
            BuiltInFilters = new SerializableList<SerializableBuiltInFilter>();
        }

        [PostMigration]
        internal void PostMigration()
        {
            IsMigrated = true;
        }
    }
}
