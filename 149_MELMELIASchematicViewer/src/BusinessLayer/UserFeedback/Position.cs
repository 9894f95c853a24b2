/*
 * Describes a rectangle on one page of a named file, written to XML as attributes of a Position
 * element, and compares positions by value so they can serve as dictionary keys or be matched in
 * collections.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.SchematicViewer.BusinessLayer.UserFeedback
{
    [XmlTypeAttribute("Position")]
    public class Position: IEquatable<Position>
    {
        [XmlAttributeAttribute()]
        public string FileName { get; set; }
        [XmlAttributeAttribute()]
        public int Page { get; set; }
        [XmlAttributeAttribute()]
        public double BLX { get; set; }
        [XmlAttributeAttribute()]
        public double BLY { get; set; }
        [XmlAttributeAttribute()]
        public double TRX { get; set; }
        [XmlAttributeAttribute()]
        public double TRY { get; set; }

        public override bool Equals(object obj)
        {
            // A null argument or an object of another type becomes null through the as cast, which
            // the typed overload reports as unequal.
            return Equals(obj as Position);
        }

        public bool Equals(Position other)
        {
            if (other == null)
            {
                return false;
            }
            // Each field is checked in turn and the first difference returns false; doubles must
            // match exactly.
            if (FileName != other.FileName)
            {
                return false;
            }
            if (Page != other.Page)
            {
                return false;
            }
            if (BLX != other.BLX)
            {
                return false;
            }
            if (BLY != other.BLY)
            {
                return false;
            }
            if (TRX != other.TRX)
            {
                return false;
            }
            if (TRY != other.TRY)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same six fields Equals compares, so equal positions always share a hash
            // code.
            return HashCode.Combine( FileName, Page, BLX, BLY, TRX, TRY);
        }
    }
}
