/*
 * Implements a text box cell whose value is an RtfText and which paints that rich text as an
 * image. Preferred size, formatted value and clipboard requests each check the raw value's type,
 * then rebuild RichText through the overridable BuildRichTextFromValue. RichText therefore holds
 * whatever was built for the last value handled. Paint draws the cell chrome through the base with
 * blank text. It then renders RichText in a temporary RichTextBox, with colour table entry 1 set
 * to the foreground colour, captures that to a bitmap and draws it at the margin offset. A null
 * value counts as not set and gives an empty size and empty text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.Controls
{
    public class DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Taken from the current RichText, so it reflects the last value built; with no RichText
        /// the margins are zero.
        /// </summary>
        private Padding MarginPixels => RichText?.MarginPixels ?? Padding.Empty;

        protected RtfText RichText { get; private set; }

        /// <summary>
        /// Null marks a new or unset cell; ValueIsSet and ValueIsNotSet compare against it.
        /// </summary>
        public override object DefaultNewRowValue => null;

        public override Type ValueType => typeof(RtfText);

        public DataGridViewRichTextBoxCell() : base()
        {
            Value = DefaultNewRowValue;
        }
        
        public override object Clone()
        {
            var clone = (DataGridViewRichTextBoxCell)base.Clone();
            // The clone gets the same RtfText reference as this cell.
            clone.RichText = RichText;
            return clone;
        }

        /// <summary>
        /// By default the raw value must already be an RtfText; any other type gives null.
        /// Subclasses can build the text from other values.
        /// </summary>
        protected virtual RtfText BuildRichTextFromValue(object cellRawValue, int rowIndex, DataGridViewCellStyle cellStyle) => cellRawValue as RtfText;

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            var value = GetValue(rowIndex);
            // An unset cell asks for no space; otherwise the size comes from the rendered rich
            // text.
            if (ValueIsNotSet(value))
                return Size.Empty;
            
            BuildRichTextFromValueWithTypeCheck(value, rowIndex, cellStyle);
            return RichText.RenderingSize;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (ValueIsNotSet(value))
                return string.Empty;

            // The base formats an empty string and its return value is dropped; the cell's text is
            // RichText's plain text.
            base.GetFormattedValue("", rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

            BuildRichTextFromValueWithTypeCheck(value, rowIndex, cellStyle);
            return RichText.PlainText;
        }

        protected override object GetClipboardContent(int rowIndex, bool firstCell, bool lastCell, bool inFirstRow, bool inLastRow, string format)
        {
            var value = GetValue(rowIndex);
            if (ValueIsSet(value))
            {
                // Rebuilds RichText with a default style before the base produces the clipboard
                // content; an unset value leaves RichText as it was.
                BuildRichTextFromValueWithTypeCheck(value, rowIndex, new DataGridViewCellStyle());
            }

            return base.GetClipboardContent(rowIndex, firstCell, lastCell, inFirstRow, inLastRow, format);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // The base paints background, border and selection, with blank value and text and
            // without the content foreground. The rich text is drawn afterwards only if the
            // foreground was requested.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, "", "", errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
                return;

            Image GetImageFromRichTextBox(Color foreColour, Color backColour)
            {
                Bitmap imageBitmap;
                using (RichTextBox rich = new RichTextBox())
                {
                    rich.MaximumSize = Size.Empty;
                    rich.WordWrap = false;
                    rich.ScrollBars = RichTextBoxScrollBars.None;
                    rich.BorderStyle = BorderStyle.None;
                    rich.Multiline = false;
                    rich.DetectUrls = false;

                    if (RichText != null)
                    {
                        // Changes colour 1 in RichText itself, so the change stays after painting.
                        RichText.ChangeColourDefinition(1, foreColour);
                        rich.Rtf = RichText.RawRtf;
                    }
                    else
                        rich.Clear();
                    rich.BackColor = backColour;
                    
                    // Example: a 100 by 20 cell with margins of 2 left, 2 right, 1 top and 1
                    // bottom gives a 99 by 19 box and a 95 by 17 bitmap.
                    var fullSize = new Size(cellBounds.Width, cellBounds.Height);
                    var paddedRectSize = new Size(fullSize.Width-1, fullSize.Height-1);
                    var sizeWithRtfMargins = new Size(paddedRectSize.Width - MarginPixels.Horizontal, paddedRectSize.Height - MarginPixels.Vertical);
                    imageBitmap = new Bitmap(sizeWithRtfMargins.Width, sizeWithRtfMargins.Height);
                    rich.Size = paddedRectSize;
                    // The box is sized to the padded rectangle, but only the margin-reduced area
                    // is captured.
                    rich.DrawToBitmap(imageBitmap, new Rectangle(Point.Empty, sizeWithRtfMargins));
                }
                return imageBitmap;
            }

            Image bmp;
            // Selected cells use the selection colours for both the text and the bitmap
            // background.
            if ((cellState & DataGridViewElementStates.Selected) != 0)
                bmp = GetImageFromRichTextBox(cellStyle.SelectionForeColor, cellStyle.SelectionBackColor);
            else
                bmp = GetImageFromRichTextBox(cellStyle.ForeColor, cellStyle.BackColor);

            // Offset by the left and top margins, so the 95 by 17 image from the example sits at
            // (2, 1) inside the cell.
            graphics.DrawImage(bmp, cellBounds.Left + MarginPixels.Left, cellBounds.Top + MarginPixels.Top);
            bmp.Dispose();
        }

        private void BuildRichTextFromValueWithTypeCheck(object cellRawValue, int rowIndex, DataGridViewCellStyle cellStyle)
        {
            try
            {
                // Convert.ChangeType is used only as a check and its result is discarded. Null
                // skips the check when the value type counts as nullable.
                if (!(cellRawValue == null && ValueType.IsNullableType()))
                    Convert.ChangeType(cellRawValue, ValueType);
            }
            catch (InvalidCastException)
            {
                // Rethrows with readable type names for the value received and the value required.
                throw new InvalidCastException($"The cell received a value of type {cellRawValue?.GetType().GetCSharpName() ?? "null"} but requires type {ValueType.GetCSharpName()}.");
            }

            RichText = BuildRichTextFromValue(cellRawValue, rowIndex, cellStyle);
        }

        private bool ValueIsSet(object value)
        {
            // Reference comparison with null, the default new-row value.
            return value != DefaultNewRowValue;
        }

        private bool ValueIsNotSet(object value)
        {
            return value == DefaultNewRowValue;
        }
    }
}
