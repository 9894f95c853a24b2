using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public static class ToolStripComboBoxExtensions
    {
        /// <summary>
        /// Widen drop down to show longest item
        /// </summary>
        public static void EnsureDropDownIsWideEnoughForItems(this ToolStripComboBox box)
        {
            // Starting from the current width means the drop-down never gets narrower. Trailing
            // whitespace is not measured, and one spare pixel is added to the widest item.
            int width = box.DropDownWidth;

            foreach (object item in box.Items)
            {
                // measureText.Width is enough not to wrap combo item text
                // Enough space added to avoid double line wrap
                var measureText = TextRenderer.MeasureText(item.ToString().TrimEnd(), box.Font);

                if (measureText.Width > width)
                {
                    width = measureText.Width + 1;
                }
            }

            box.DropDownWidth = width;
        }
    }
}
