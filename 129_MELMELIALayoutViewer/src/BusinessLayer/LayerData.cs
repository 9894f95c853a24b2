/*
 * Serialisable record of one layer's display state: name, type, subtype, drawing position, colour,
 * opacity and selection. The colour is stored as three integer channels; the XmlIgnore'd Colour
 * property converts to and from them, so only the integers are written. SuppressColour and
 * IsImageLayer are runtime-only.
 */
using System.Xml.Serialization;
using MELMELIA.Serialization;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    public class LayerData : ICanSerialize
    {
        public LayerData()
        {
        }

        [XmlElement]
        public string Name = "";

        [XmlElement]
        public string Type = "";

        [XmlElement]
        public string SubType = "";

        [XmlElement]
        public int DrawingOrder = 0;

        [XmlElement]
        public int Red = 0;

        [XmlElement]
        public int Green = 0;

        [XmlElement]
        public int Blue = 0;

        [XmlIgnore]
        public System.Drawing.Color Colour
        {
            // Builds an opaque colour, so any alpha assigned through the setter is lost; channels
            // outside 0–255 make FromArgb throw.
            get => System.Drawing.Color.FromArgb(Red, Green, Blue);
            set { Red = value.R; Green = value.G; Blue = value.B; }
        }

        [XmlElement]
        public float Opacity = 0;

        [XmlElement]
        public bool Selected = false;

        [XmlIgnore]
        public bool SuppressColour { get; set; } = false;

        [XmlIgnore]
        public bool IsImageLayer;
    }
}
