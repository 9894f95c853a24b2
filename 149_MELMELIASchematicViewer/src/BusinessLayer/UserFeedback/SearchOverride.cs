using System;
using System.Xml.Serialization;

namespace MELMELIA.SchematicViewer.BusinessLayer.UserFeedback
{
    /// <summary>
    /// SearchOverride is designed to be written to a text file so
    /// and opened when inspecting the overrides in use
    /// </summary>
    [XmlType("Override")]
    public class SearchOverride : IEquatable<SearchOverride>
    {
        /// <summary>
        /// The board on which the search was performed
        /// </summary>
        [XmlAttribute("Board")]
        public string Board { get; set; }

        /// <summary>
        /// The type of the element search was performed on
        /// </summary>
        [XmlAttribute("Type")]
        public string ElementType { get; set; }

        /// <summary>
        /// The reference of the element search was performed on
        /// </summary>
        [XmlAttribute("Reference")]
        public string ElementReference { get; set; }

        /// <summary>
        /// The text of the element search was performed on
        /// </summary>
        [XmlAttribute("Text")]
        public string Text { get; set; }

        /// <summary>
        /// The DeviceText the return from search was on
        /// </summary>
        [XmlAttribute("DeviceText")]
        public string DeviceText { get; set; }

        /// <summary>
        /// The Position of the element when Overrides was saved
        /// </summary>
        public Position Position { get; set; }

        /// <summary>
        /// True when the override is session only,
        /// these will be discarded at the end of the user's session
        /// </summary>
        [XmlIgnore]
        public bool IsSessionOnly
        { get; set; }

        /// <summary>
        /// DevicePosition has no XML attribute, so XmlSerializer writes it as a child element, as
        /// it does Position.
        /// </summary>
        public Position DevicePosition { get; set; }

        /// <summary>
        /// PinName is serialized but takes no part in Equals or GetHashCode, and neither does
        /// IsSessionOnly.
        /// </summary>
        public string PinName { get; set; }

        /// <summary>
        /// Anything that is not a SearchOverride becomes null here and so compares unequal.
        /// </summary>
        public override bool Equals(Object? obj)
        {
            return Equals(obj as SearchOverride);
        }

        public bool Equals(SearchOverride? other)
        {
            if (other == null)
                return false;

            // String != compares by value, ordinal and case-sensitive; two null strings count as
            // equal.
            if (Board != other.Board)
                return false;

            if (ElementType != other.ElementType)
                return false;

            if (ElementReference != other.ElementReference)
                return false;

            if (Text != other.Text)
                return false;

            if (DeviceText != other.DeviceText)
                return false;

            if (Position.Equals(other.Position) == false)
                return false;

            // DevicePosition is compared only when both sides have one; a null on either side
            // matches any value.
            if (DevicePosition != null
                && other.DevicePosition != null
                && DevicePosition.Equals(other.DevicePosition) == false)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode is randomized per process, so these hashes must not be persisted alongside
            // the XML.
            return HashCode.Combine(Board, ElementType, ElementReference, Text, DeviceText, Position);
        }
    }
}
