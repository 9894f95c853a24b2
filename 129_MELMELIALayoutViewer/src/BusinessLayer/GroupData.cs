/*
 * Holds one group's state for XML serialization: its type, whether it is expanded, and the first
 * and last positions it spans in an ordering.
 */
using System.Xml.Serialization;
using MELMELIA.Serialization;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    public class GroupData : ICanSerialize
    {
        [XmlElement] public string Type { get; set; }
        [XmlElement] public bool Expanded { get; set; }
        [XmlElement] public int FirstInOrder;
        [XmlElement] public int LastInOrder;
    }
}
