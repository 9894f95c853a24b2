using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class TextFeature : Feature
    {
        public override string Name => "Text";

        public PointF Location { get; }
        /// <summary>Font definition file</summary>
        public string Font { get; }
        public Polarity Polarity { get; }
        public SizeF Size { get; }
        /// <summary>Character width [as multiples of the base character width]</summary>
        public float CharacterWidth { get; }
        public string Text { get; }
        /// <summary>Only set when parsing a text feature from a component's text features file</summary>
        public bool IsFirstRow { get; }
        /// <summary>
        /// A factor of 1 gives a width of 12, so a factor of 0.5 gives 6.
        /// </summary>
        private const float CharacterWidthUnit = 12;

        public TextFeature(
            PointF location, string font, Polarity polarity, Orientation orientation,
            SizeF stringSize, float characterWidthFactor, string text, bool isFirstRow)
            : base(Symbols.Null, orientation)
        {
            Location = location;
            Font = font;
            Polarity = polarity;
            Size = stringSize;
            CharacterWidth = characterWidthFactor * CharacterWidthUnit;
            Text = text;
            IsFirstRow = isFirstRow;
        }

        public override string ToString() => Text ?? "";
    }
}
