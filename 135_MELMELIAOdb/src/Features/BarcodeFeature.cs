using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Feature representing a barcode character string.
    /// </summary>
    public class BarcodeFeature : Feature {
        /// <summary>Enumeration of the text string position within the barcode feature.</summary>
        public enum TextPosition {
            /// <summary>Text is not displayed.</summary>
            Hidden,
            /// <summary>Text string is positioned above the barcode images.</summary>
            Above,
            /// <summary>Text string is positioned below the barcode images.</summary>
            Below
        }
        /// <inheritdoc/>
        public override string Name => "Barcode";
        /// <summary>Location of barcode character string.</summary>
        public PointF Location { get; }
        /// <summary>Barcode font name.</summary>
        public string Font { get; }
        /// <summary>Barcode bar polarity.</summary>
        public Polarity Polarity { get; }
        /// <summary>Width of the narrow element in mm.</summary>
        public float ElementWidth { get; }
        /// <summary>Height of the bar dimension in mm.</summary>
        public float Height { get; }
        /// <summary>True if full ASCII set.</summary>
        public bool IsFullAscii { get; }
        /// <summary>True if last character is a checksum character.</summary>
        public bool HasChecksum { get; }
        /// <summary>True if background/bars interchanged.</summary>
        public bool HasInvertedBackground { get; }
        /// <summary>Text display option.</summary>
        public TextPosition TextStringPosition { get; }
        /// <summary>Text string to be displayed in barcode.</summary>
        public string Text { get; }
        /// <summary/>
        public BarcodeFeature(PointF location, string font, Polarity polarity, Orientation orientation, float elementWidth, float height, bool isFullAscii, bool hasChecksum, bool hasInvertedBackground, TextPosition textPosition, string text) : base(Symbols.Null, orientation) {
            // Barcode features render no symbol, so the base always gets Symbols.Null and only the
            // orientation passed in.
            Location = location;
            // The remaining fields are stored as given with no range checks; width and height are
            // expected in millimetres, matching the other features.
            Font = font;
            Polarity = polarity;
            ElementWidth = elementWidth;
            Height = height;
            IsFullAscii = isFullAscii;
            HasChecksum = hasChecksum;
            HasInvertedBackground = hasInvertedBackground;
            // Hidden means no caption is drawn; Text is still kept, since it is also the encoded
            // content.
            TextStringPosition = textPosition;
            Text = text;
        }
    }
}
