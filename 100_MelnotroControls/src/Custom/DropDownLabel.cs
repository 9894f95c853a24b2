/*
 * Shows the current selection as bold text beside a small triangle arrow, and opens a
 * ContextMenuStrip of choices when that area is clicked. Items arrive as MenuItemWrapper objects,
 * and AddCMItem turns each one into a ToolStripMenuItem whose Name is the wrapper's ID and whose
 * Tag is the wrapper itself. Menu clicks, Select, LoadItems and the public TriggerSelectionChange
 * overloads all end in the private TriggerSelectionChange, which updates the shown text and raises
 * OnSelectionChange. RefreshBounds computes the arrow, text and clickable rectangles, which
 * painting and the mouse handlers then read. The fonts and text brush are rebuilt together
 * whenever the color, size or family changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
    public class DropDownLabel : UserControl, IDisposable
    {
        /// <summary>
        /// Because AutoClose is false, the menu stays open until Close is called, which happens
        /// from MouseUp, LostFocus or ApplyText.
        /// </summary>
        private readonly ContextMenuStrip popup = new ContextMenuStrip { AutoClose = false };

        /// <summary>
        /// isMouseOver selects the underlined hover font, and isMenuOpened picks the arrow shape
        /// and freezes hover tracking while the menu is open.
        /// </summary>
        private bool isMouseOver;
        private bool isMenuOpened;
        /// <summary>
        /// DPI ratio captured once in the constructor; it sizes the arrow, the padding and the menu
        /// images.
        /// </summary>
        private double scaleIndex;
        private bool showFromLeftToRight = true;

        private Size defaultImageSize;
        private int defaultPadding;
        private Font defaultFont;
        private Font hoverFont;
        private Brush defaultFontBrush;

        /// <summary>
        /// Set by RefreshBounds. clientBounds is the clickable area: the union of the arrow and
        /// text rectangles, or just the arrow when there is no text.
        /// </summary>
        private Rectangle arrowBounds;
        private Rectangle textBounds;
        private Rectangle clientBounds;

        /// <summary>
        /// Backing field for Text; ApplyText writes it directly and then refreshes the layout
        /// itself.
        /// </summary>
        private string text;

        private Color textColor;
        private Color backgroundColor;
        private int fontSize;
        private string fontFamily;

        public event EventHandler<MenuSelectionEventArgs> OnSelectionChange;

        /// <summary>
        /// Source list for the menu. LoadItems replaces its contents only when given a non-empty
        /// list, then rebuilds the popup from it.
        /// </summary>
        public readonly List<MenuItemWrapper> Items = new List<MenuItemWrapper>();

        /// <summary>
        /// Only changes for items whose wrapper has TriggerOnlySelectionEvent set to false.
        /// </summary>
        public ToolStripItem SelectedItem { get; private set; }

        public bool RecalculateWidthOnSelectionChange { get; set; }

        public ToolStripItemCollection ContextMenuItems
        {
            get { return this.popup.Items; }
        }

        public bool ShowFromLeftToRight
        {
            get { return this.showFromLeftToRight; }
            set
            {
                this.showFromLeftToRight = value;
                this.RefreshBounds();
                this.Invalidate();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Text
        {
            get
            {
                // Only a null field falls back to the placeholder. An empty string is returned as
                // is, and that is the only case in which RefreshBounds and painting treat the text
                // as empty.
                return (text ?? "[Not selected]");
            }
            set
            {
                text = value;
                this.RefreshBounds();
                this.Invalidate();
            }
        }

        public Color TextColor
        {
            get { return this.textColor; }
            set
            {
                this.textColor = value;
                // Disposes and rebuilds the fonts and brush; text bounds are measured again the
                // next time RefreshBounds runs, for example on Resize or a Text change.
                this.DisposePrimitives();
                this.InitializePrimitives();
            }
        }

        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set
            {
                this.backgroundColor = value;
                this.Invalidate();
            }
        }

        public int FontSize
        {
            get { return this.fontSize; }
            set
            {
                this.fontSize = value;
                this.DisposePrimitives();
                this.InitializePrimitives();
            }
        }

        public string FontFamily
        {
            get { return this.fontFamily; }
            set
            {
                this.fontFamily = value;
                this.DisposePrimitives();
                this.InitializePrimitives();
            }
        }

        public bool ShowBoldSelection { get; set; }

        public DropDownLabel()
        {
            this.DoubleBuffered = true;
            this.ShowBoldSelection = false;
            this.SelectedItem = null;
            // Runs before InitializeComponent. DpiUtils only creates a Graphics from this control
            // when no DPI has been cached yet.
            this.scaleIndex = DpiUtils.GetMultiplyScaleIndex(this);
            this.textColor = Style.HighlightTextColor;
            this.fontSize = 8;
            this.fontFamily = "Verdana";
            this.backgroundColor = Color.Transparent;
            this.InitializeComponent();
            this.InitializeCustomControls();
            // Needs fontFamily, fontSize, textColor and scaleIndex assigned first. The fields are
            // set directly above because the property setters call DisposePrimitives, which
            // dereferences fonts that do not exist yet.
            this.InitializePrimitives();
            // RefreshBounds calls Graphics.FromHwnd(this.Handle), which creates the window handle
            // if there is none yet.
            this.Resize += (s, e) => this.RefreshBounds();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.DisposePrimitives();
        }

        /// <summary>
        /// Must only run after InitializePrimitives, since it disposes the fonts and brush without
        /// null checks.
        /// </summary>
        private void DisposePrimitives()
        {
            this.defaultFont.Dispose();
            this.hoverFont.Dispose();
            this.defaultFontBrush.Dispose();
        }

        private void InitializePrimitives()
        {
            this.defaultFont = new Font(this.fontFamily, this.fontSize, FontStyle.Bold);
            this.hoverFont = new Font(this.fontFamily, this.fontSize, FontStyle.Bold | FontStyle.Underline);
            this.defaultFontBrush = new SolidBrush(this.textColor);
            // Example: a ratio of 1.5 gives a 9×9 arrow and 6-pixel padding. The casts truncate,
            // so a ratio of 1.25 gives 7×7 and 5.
            this.defaultImageSize = new Size((int)(6 * scaleIndex), (int)(6 * scaleIndex));
            this.defaultPadding = (int)(4 * scaleIndex);
        }

        private void InitializeCustomControls()
        {
            this.MouseMove += (s, e) =>
            {
                // While the menu is open, hover state is frozen; the Opened handler has already
                // set isMouseOver to true.
                if (this.popup.Items.Count != 0 && this.isMenuOpened) return;
                // Hover is tracked only over the arrow and text, and the control repaints only
                // when the hover state actually changes.
                if (this.clientBounds.Contains(e.Location))
                {
                    if (!this.isMouseOver)
                    {
                        this.Cursor = Cursors.Hand;
                        this.isMouseOver = true;
                        this.Invalidate();
                    }
                }
                else if (this.isMouseOver)
                {
                    this.Cursor = Cursors.Default;
                    this.isMouseOver = false;
                    this.Invalidate();
                }
            };

            this.MouseLeave += (s, e) =>
            {
                this.Cursor = Cursors.Default;
                this.isMouseOver = false;
                this.Invalidate();
            };

            this.MouseUp += (s, e) =>
            {
                // Uses the current cursor position rather than the event's location to test the
                // hit.
                var clientPoint = this.PointToClient(Cursor.Position);
                // Clicks outside the arrow and text, or on an empty menu, are ignored.
                if (!this.clientBounds.Contains(clientPoint) || this.popup.Items.Count == 0) return;

                if (this.isMenuOpened)
                    this.popup.Close();
                else
                {
                    // Opens the menu in screen coordinates, 2 pixels below the bottom-left corner
                    // of the clickable area.
                    this.popup.Show(this.PointToScreen(new Point(this.clientBounds.X, this.clientBounds.Y + this.clientBounds.Height + 2)));
                }
            };

            this.LostFocus += (s, e) =>
            {
                this.popup.Close();
            };

            this.popup.Opened += (s, e) =>
            {
                this.isMenuOpened = true;
                this.Cursor = Cursors.Default;
                this.isMouseOver = true;
                this.Invalidate();
            };

            this.popup.Closed += (s, e) =>
            {
                this.isMenuOpened = false;
                this.Cursor = Cursors.Default;
                this.isMouseOver = false;
                this.Invalidate();
            };

            this.Paint += this.OnControlPaint;
        }

        /// <summary>
        /// Reads and writes isMenuOpened, which GetArrowPoints uses to choose the downward
        /// triangle. The setter neither shows the popup nor repaints.
        /// </summary>
        public bool IsArrowUp
        {
            get { return this.isMenuOpened; }
            set
            {
                this.isMenuOpened = value;
            }
        }

        private void RefreshBounds()
        {
            Size measuredTextSize;
            using (Graphics g = Graphics.FromHwnd(this.Handle))
            {
                // Measures with the font that matches the current hover state; Text includes the
                // placeholder when nothing is set.
                var size = g.MeasureString(this.Text, this.isMouseOver ? this.hoverFont : this.defaultFont);
                // Truncates and adds 1, so a measured 53.6×13.2 becomes 54×14.
                measuredTextSize = new Size((int)size.Width + 1, (int)size.Height + 1);
            }

            if (this.ShowFromLeftToRight)
            {
                // The arrow sits at the left edge and is centred vertically; for example, height
                // 20 with a 6-pixel arrow gives Y 7. The text starts defaultPadding past the
                // arrow.
                this.arrowBounds = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + (this.ClientRectangle.Height - this.defaultImageSize.Height) / 2, this.defaultImageSize.Width, this.defaultImageSize.Height);
                if (String.IsNullOrEmpty(Text))
                {
                    this.textBounds = new Rectangle();
                }
                else
                {
                    this.textBounds = new Rectangle(this.arrowBounds.Right + this.defaultPadding, this.ClientRectangle.Y + (this.ClientRectangle.Height - measuredTextSize.Height) / 2, measuredTextSize.Width, measuredTextSize.Height);
                }
            }
            else
            {
                this.arrowBounds = new Rectangle(this.ClientRectangle.Right - this.defaultImageSize.Width, this.ClientRectangle.Top + (this.ClientRectangle.Height - this.defaultImageSize.Height) / 2, this.defaultImageSize.Width, this.defaultImageSize.Height);
                if (String.IsNullOrEmpty(Text))
                {
                    this.textBounds = new Rectangle();
                }
                else
                {
                    // The arrow sits at the right edge and the text ends defaultPadding before it.
                    // Text wider than the control gets a negative X.
                    this.textBounds = new Rectangle(this.arrowBounds.Left - this.defaultPadding - measuredTextSize.Width, this.ClientRectangle.Top + (this.ClientRectangle.Height - measuredTextSize.Height) / 2, measuredTextSize.Width, measuredTextSize.Height);
                }
            }

            // An empty Rectangle marks the case with no text.
            this.clientBounds = this.textBounds == new Rectangle() ? this.arrowBounds : Rectangle.Union(this.arrowBounds, this.textBounds);
        }

        private void OnControlPaint(object sender, PaintEventArgs e)
        {
            var brush = this.defaultFontBrush;
            
            // With empty text nothing is painted at all, including the background and the arrow.
            if (!String.IsNullOrEmpty(Text))
            {
                Font font = isMouseOver ? this.hoverFont : this.defaultFont;

                // The Graphics quality settings are saved here and restored in finally, so later
                // drawing on the same Graphics is unaffected.
                TextRenderingHint oldTH = e.Graphics.TextRenderingHint;
                SmoothingMode oldSM = e.Graphics.SmoothingMode;
                try
                {
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    using (SolidBrush backgroundBrush = new SolidBrush(this.backgroundColor))
                    {
                        // Fills only the invalidated area with BackgroundColor, which is
                        // Transparent by default.
                        e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
                    }
                    e.Graphics.DrawString(Text, font, brush, this.textBounds);
                    e.Graphics.FillPolygon(brush, this.GetArrowPoints(this.arrowBounds).ToArray());
                }
                finally
                {
                    e.Graphics.TextRenderingHint = oldTH;
                    e.Graphics.SmoothingMode = oldSM;
                }
            }
        }

        private List<Point> GetArrowPoints(Rectangle rect)
        {
            var points = new List<Point>();

            // Open gives a downward triangle and closed a right-pointing one. Example: for a 6×6
            // rectangle at (0,7), open gives (0,7), (6,7) and (3,13).
            if (this.isMenuOpened)
            {
                points.Add(new Point(rect.Left, rect.Top));
                points.Add(new Point(rect.Right, rect.Top));
                points.Add(new Point(rect.X + (rect.Right - rect.Left) / 2, rect.Bottom));
            }
            else
            {
                points.Add(new Point(rect.Left, rect.Top));
                points.Add(new Point(rect.Right, rect.Y + (rect.Bottom - rect.Top) / 2));
                points.Add(new Point(rect.Left, rect.Bottom));
            }

            return points;
        }

        /// <summary>
        /// When no item's Name equals selectedID, the first popup item is selected instead.
        /// </summary>
        public void Select(string selectedID, object argument = null)
        {
            if (this.popup.Items.Count == 0) return;
            ToolStripItem selectedItem = popup.Items.Cast<ToolStripItem>().FirstOrDefault(item => item.Name.Equals(selectedID));
            if (selectedItem == null)
                selectedItem = popup.Items[0];
            this.TriggerSelectionChange(selectedItem, argument);
        }

        public ToolStripItem AddToEnd(MenuItemWrapper item)
        {
            return this.AddCMItem(item);
        }

        /// <summary>
        /// Passing null or an empty list keeps the current Items and only rebuilds the popup from
        /// them. A matching selectID wins. Otherwise the first item is selected when
        /// autoSelectFirst is true, or the placeholder is shown.
        /// </summary>
        public void LoadItems(List<MenuItemWrapper> items, bool autoSelectFirst = true, string selectID = "", object argument = null)
        {
            if (items != null && items.Any())
            {
                this.Items.Clear();
                this.Items.AddRange(items);
            }
            // Removes all existing entries and separators; SelectedItem keeps its old reference
            // until a new selection is made.
            this.popup.Items.Clear();

            for (int i = 0; i < this.Items.Count; i++)
            {
                MenuItemWrapper item = this.Items[i];
                this.AddCMItem(item);
            }

            ToolStripItem foundItem = null;
            if (!String.IsNullOrWhiteSpace(selectID))
            {
                foundItem = this.popup.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Name == selectID);
            }

            if (foundItem != null)
            {
                this.TriggerSelectionChange(foundItem, argument);
            }
            else if (autoSelectFirst)
            {
                if (this.popup.Items.Count > 0)
                {
                    this.TriggerSelectionChange(this.popup.Items[0], argument);
                }
            }
            else
            {
                // Goes through the Text setter so the placeholder is measured and repainted;
                // SelectedItem is left unchanged.
                this.Text = "[Not selected]";
            }
        }

        private ToolStripItem AddCMItem(MenuItemWrapper itemWrapper)
        {
            // No separator is ever added before the first entry.
            if (itemWrapper.AddSeparator && this.popup.Items.Count > 0)
            {
                ToolStripSeparator separator = new ToolStripSeparator();
                this.popup.Items.Add(separator);
            }

            ToolStripItem stripItem = new ToolStripMenuItem();
            stripItem.Text = itemWrapper.DisplayName;
            stripItem.Tag = itemWrapper;
            // Name carries the ID, so Select, LoadItems and TriggerSelectionChange(string) can
            // find the item by name.
            stripItem.Name = itemWrapper.ID;
            stripItem.Click += this.ItemClick;
            if (itemWrapper.Image != null)
            {
                // Above 100% scaling, the image is resized to the already scaled arrow size
                // multiplied by the ratio again; at 1.5 the 9×9 arrow gives 14×14, the ceiling of
                // 13.5. ToolStrip scaling is then turned off so the image keeps that size.
                if (scaleIndex > 1)
                {
                    Size size = DpiUtils.GetScaledSize(scaleIndex, defaultImageSize);
                    stripItem.Image = DpiUtils.ResizeImage(itemWrapper.Image, size);
                    stripItem.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                    stripItem.Image = itemWrapper.Image;
                // White pixels in the item image are drawn as transparent.
                stripItem.ImageTransparentColor = Color.White;
            }
            this.popup.Items.Add(stripItem);
            return stripItem;
        }

        public void TriggerSelectionChange(string id, object argument = null)
        {
            // Searches only the top-level popup items and uses the first match; no match does
            // nothing.
            var items = this.popup.Items.Find(id, false);
            if (items.Any())
            {
                this.TriggerSelectionChange(items[0], argument);
            }
        }

        public void TriggerSelectionChange(int index, object argument = null)
        {
            // Out-of-range indexes are ignored. The index counts separators too.
            if (index >= 0 && index < this.popup.Items.Count)
            {
                this.TriggerSelectionChange(this.popup.Items[index], argument);
            }
        }

        private void TriggerSelectionChange(ToolStripItem selectedItem, object argument = null)
        {
            // Items without a wrapper in Tag, such as the separators AddCMItem creates, are
            // ignored.
            if (selectedItem == null || selectedItem.Tag == null) return;
            // Wrappers with TriggerOnlySelectionEvent set only raise the event; SelectedItem, the
            // text, the menu fonts and the open menu stay as they were.
            if (!((MenuItemWrapper)selectedItem.Tag).TriggerOnlySelectionEvent)
            {
                this.SelectedItem = selectedItem;
                // Text and layout updates are marshalled to the UI thread; the event below is
                // still raised on the calling thread.
                if (this.InvokeRequired)
                    this.Invoke((MethodInvoker)(() => ApplyText(selectedItem)));
                else
                    this.ApplyText(selectedItem);
            }
            if (this.OnSelectionChange != null)
            {
                var args = new MenuSelectionEventArgs
                {
                    SelectedItem = ((MenuItemWrapper)selectedItem.Tag),
                    SelectedMenuItem = selectedItem,
                    Argument = argument
                };
                this.OnSelectionChange(this, args);
            }
        }

        private void ApplyText(ToolStripItem selectedItem)
        {
            // Reads SelectedItem, which TriggerSelectionChange set to this same item just before.
            this.text = this.SelectedItem.Text;
            // Makes the chosen entry bold and all other entries regular, whatever
            // ShowBoldSelection is set to.
            this.ApplyFont(selectedItem as ToolStripMenuItem);
            this.popup.Close();
            this.RefreshBounds();
            this.Invalidate();
        }

        private void ItemClick(object sender, EventArgs e)
        {
            // With ShowBoldSelection on, bolding happens before the selection logic runs; for
            // ordinary items, ApplyText then applies it again.
            if (this.ShowBoldSelection)
            {
                ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
                this.ApplyFont(selectedItem);
            }

            this.TriggerSelectionChange(sender as ToolStripItem);
        }

        private void ApplyFont(ToolStripMenuItem selectedItem)
        {
            for (int j = 0; j < this.popup.Items.Count; j++)
            {
                if (this.popup.Items[j] is ToolStripMenuItem)
                {
                    ToolStripMenuItem item = (this.popup.Items[j]) as ToolStripMenuItem;
                    FontStyle fontStyle = item == selectedItem ? FontStyle.Bold : FontStyle.Regular;
                    // Builds a new Font from the item's current family and size, then disposes the
                    // old one unless it is the popup's own font object.
                    Font font = new Font(item.Font.FontFamily, item.Font.Size, fontStyle);
                    if (item.Font != null && !ReferenceEquals(item.Font, this.popup.Font))
                        item.Font.Dispose();
                    item.Font = font;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DropDownImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Font = new Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DropDownImage";
            this.Size = new System.Drawing.Size(175, 20);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Describes one menu entry. ID becomes the ToolStripItem's Name, and the wrapper itself
    /// becomes its Tag.
    /// </summary>
    public class MenuItemWrapper
    {
        public MenuItemWrapper()
        {
        }

        /// <summary>
        /// Copies DisplayName, ID, Tag, Image and TriggerOnlySelectionEvent; AddSeparator keeps its
        /// default of false, and Image and Tag refer to the same objects as the source.
        /// </summary>
        public MenuItemWrapper(MenuItemWrapper menuItem)
        {
            this.DisplayName = menuItem.DisplayName;
            this.ID = menuItem.ID;
            this.Tag = menuItem.Tag;
            this.Image = menuItem.Image;
            this.TriggerOnlySelectionEvent = menuItem.TriggerOnlySelectionEvent;
        }

        public string DisplayName { get; set; }

        public string ID { get; set; }

        public object Tag { get; set; }

        public Image Image { get; set; }

        public bool TriggerOnlySelectionEvent { get; set; }

        /// <summary>
        /// When true and the menu already has entries, a separator is inserted before this entry.
        /// </summary>
        public bool AddSeparator { get; set; }
    }

    /// <summary>
    /// Argument carries whatever the caller passed to a selection method; a menu click passes null.
    /// </summary>
    public class MenuSelectionEventArgs : EventArgs
    {
        public MenuItemWrapper SelectedItem { get; set; }

        public ToolStripItem SelectedMenuItem { get; set; }

        public object Argument { get; set; }
    }
}
