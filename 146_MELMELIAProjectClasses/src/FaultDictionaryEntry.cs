/*
 * One fault in a fault dictionary: the text to report and the list of conditions that identify it.
 * Clone deep-copies the condition list so a copy can be edited independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
    [Serializable]
    public class FaultDictionaryEntry
    {
        [XmlAttribute]
        public string FaultText { get; set; }
        /// <summary>
        /// Expanded is not written to XML, so after loading it is false.
        /// </summary>
        [XmlIgnore]
        public bool Expanded { get; set; }
        public SerializableList<FaultCondition> FaultConditions { get; set; }

        public FaultDictionaryEntry(string faultText, IEnumerable<FaultCondition> conditions, bool expanded = false)
        {
            FaultText = faultText;
            Expanded = expanded;
            FaultConditions = new SerializableList<FaultCondition>(conditions);
        }

        /// <summary>
        /// Empty constructor for serialization
        /// </summary>
        public FaultDictionaryEntry()
        {
            // Used by XmlSerializer; FaultText stays null until set.
            FaultConditions = new SerializableList<FaultCondition>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">Source fault dictionary entry.</param>
        public FaultDictionaryEntry(FaultDictionaryEntry other)
        {
            FaultText = other.FaultText;
            Expanded = other.Expanded;

            // Each condition is cloned through its copy constructor, which keeps the source's
            // resolved function reference.
            FaultConditions = new SerializableList<FaultCondition>(other.FaultConditions.Select(f => f.Clone()));
        }

        public void AddFaultCondition(FaultCondition condition)
        {
            FaultConditions.Add(condition);
        }

        public FaultDictionaryEntry Clone()
        {
            return new FaultDictionaryEntry(this);
        }
    }
}
