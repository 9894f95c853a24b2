using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Docking;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Base class for manipulation screens.
    /// Provides support for dynamic sizing based on <see cref="ToolStrip"/> content.
    /// For this to work, deriving classes must provide at least one <see cref="ToolStrip"/>
    /// in their form.
    /// </summary>
    public class ScreenExplorerBase : DockContent
    {
        public ScreenExplorerBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the maximum width of the content of the <see cref="ToolStrip"/> controls.
        /// </summary>
        /// <remarks>The caclulation is cached. The first call performs the calculation, subsequent
        /// calls return the cached result. The result is cleared (so the next call
        /// performs the calculation again) if the controls collection changes.</remarks>
        public int MaxWidth => m_maxWidth
            ?? (m_maxWidth = CalculateMaxWidth())
            ?? default(int);

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Reset after the base handler runs, so the next read of MaxWidth recalculates.
            m_maxWidth = null;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            m_maxWidth = null;
        }

        /// <summary>
        /// Gets the maximum width required to display the toolstrip content.
        /// </summary>
        /// <returns>The maximum toolstrip content width, or zero if there are no
        /// toolstrips.</returns>
        private int CalculateMaxWidth()
        {
            // Text is measured against this form's own device context. The Graphics object is
            // released once the width is known.
            using (Graphics g = CreateGraphics())
            {
                // Start with a width for a scrollbar
                int maxWidth = SystemInformation.VerticalScrollBarWidth;

                IEnumerable<ToolStripItem> items =
                    from strip in this.AllChildren().OfType<ToolStrip>()
                    from item in strip.Items.OfType<ToolStripItem>()
                    select item;

                // Max throws on an empty sequence, so this check is required.
                if (items.Any())
                {
                    // Add the maximum width to the scrollbar width
                    maxWidth += items.Select(c => CalculateItemWidth(g, c)).Max();
                }

                // With no toolstrip items, this is the scrollbar width alone.
                return maxWidth;
            }
        }

        /// <summary>
        /// Calculates the width of the content in a <see cref="ToolStripItem"/>.
        /// </summary>
        /// <param name="g">The graphics object to measure with.</param>
        /// <param name="item">The item.</param>
        /// <returns>The total width of the content drawn for the item.</returns>
        private static int CalculateItemWidth(Graphics g, ToolStripItem item)
        {
            // Calculate the size of the text contents of the item
            int contentWidth = TextRenderer.MeasureText(g, item.Text, item.Font).Width;

            // Add the widths of padding and images, if
            // any are required for this item
            switch (item.DisplayStyle)
            {
                // For example, text 50 wide with a 16-pixel image gives 50 + 2 + 16 + 2 + 6 = 76.
                case ToolStripItemDisplayStyle.ImageAndText:
                    return contentWidth + IconPaddingLeft + (item.Image?.Size.Width ?? 0) +
                        IconPaddingRight + TextPaddingRight;
                case ToolStripItemDisplayStyle.Image:
                    return contentWidth + IconPaddingLeft + (item.Image?.Size.Width ?? 0) +
                        IconPaddingRight;
                // For example, text 50 wide gives 2 + 6 + 50 = 58.
                case ToolStripItemDisplayStyle.Text:
                    return TextPaddingLeft + TextPaddingRight + contentWidth;
                // Items showing neither image nor text add nothing to the maximum.
                default:
                    return 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = nameof(ScreenExplorerBase);
        }

        /// <summary>
        /// Size of the left-hand padding in a <see cref="ToolStripItem"/> for an icon.
        /// </summary>
        private const int IconPaddingLeft = 2;

        /// <summary>
        /// Size of the right-hand padding in a <see cref="ToolStripItem"/> for an icon.
        /// </summary>
        private const int IconPaddingRight = 2;

        /// <summary>
        /// Size of the left-hand padding in a <see cref="ToolStripItem"/> for text.
        /// </summary>
        private const int TextPaddingLeft = 2;

        /// <summary>
        /// Size of the right-hand padding in a <see cref="ToolStripItem"/> for text.
        /// </summary>
        private const int TextPaddingRight = 6;

        /// <summary>
        /// Null means no width has been calculated yet. Only changes to this form's own Controls
        /// collection reset it to null. Items added to a ToolStrip that is already present do not.
        /// </summary>
        private int? m_maxWidth;

        private IContainer components;
    }
}
