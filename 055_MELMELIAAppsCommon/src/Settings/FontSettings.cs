using System.Drawing;
using System.Xml.Serialization;

using MELMELIA.Serialization;


namespace MELMELIA.AppsCommon.Settings
{
    public class FontSettings : ICanSerialize
    {
        /// <summary>
        /// The Family Name of the font as loaded from XML serialised data.
        /// </summary>
        [XmlElement]
        public string FontFamily { get; set; } = DefaultFontFamily;

        /// <summary>
        /// The size of the font as loaded from XML serialised data.
        /// </summary>
        [XmlElement]
        public float FontSize { get; set; } = DefaultFontSize;

        /// <summary>
        /// Bold specifier from loaded data
        /// </summary>
        [XmlElement]
        public bool IsBold { get; set; }

        [XmlIgnore]
        public Font Font
        {
            get
            {
                // Builds a new Font on every read, so callers own it and must dispose it.
                return new Font(FontFamily, FontSize, IsBold ? FontStyle.Bold : FontStyle.Regular);
            }
            set
            {
                // Only the family, size and bold flag survive, so italic and underline are lost.
                FontFamily  = value.FontFamily.Name;
                FontSize    = value.Size;
                IsBold      = value.Bold;
            }
        }

        public void ResetSettings()
        {
            FontFamily = DefaultFontFamily;
            FontSize   = DefaultFontSize;
            IsBold     = false;
        }

        public FontSettings Clone()
        {
            // A shallow copy is enough, because all the fields are strings or values.
            return MemberwiseClone() as FontSettings;
        }

        private const string DefaultFontFamily = "Courier New";
        private const float  DefaultFontSize   = 9;
    }
}
