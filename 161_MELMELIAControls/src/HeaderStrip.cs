/*
 * Top-docked header bar that paints a vertical gradient taken from a ToolStripProfessionalRenderer
 * colour table, with the primary text on the left and optional right-aligned secondary text.
 * HeaderStyle chooses the font, text colour and gradient, and Hidden hides the control.
 * CalculateTextLayout measures both texts to set Height and the two text rectangles, and it needs
 * a window handle. Changes made before the handle exists are therefore laid out again in
 * OnHandleCreated, as well as on text, style and size changes. A system preference change
 * reapplies the style through a static SystemEvents subscription that Dispose removes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MELMELIA.Controls
{
	public partial class HeaderStrip : UserControl
	{
		private HeaderStripStyle m_headerStyle;
		private Rectangle m_textBounds;
		private Rectangle m_secondaryTextBounds;
		private string m_secondaryText = "";

		/// <summary>
		/// Shared by all instances and used only for its colour table.
		/// </summary>
		static readonly ToolStripProfessionalRenderer m_renderer = new ToolStripProfessionalRenderer();

		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue(HeaderStripStyle.Large)]
		[Description("Gets/Sets the style of the header.")]
		public HeaderStripStyle HeaderStyle
		{
			get
			{
				return m_headerStyle;
			}
			set
			{
				if (m_headerStyle != value)
				{
					// Leaving Hidden makes the control visible again, because SetHeaderStyle only
					// ever sets Visible to false.
					if (m_headerStyle == HeaderStripStyle.Hidden)
					{
						Visible = true;
					}
					m_headerStyle = value;
					SetHeaderStyle();
				}
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets/Sets the text in the header.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Without a handle, layout waits for OnHandleCreated.
				if (IsHandleCreated)
				{
					CalculateTextLayout();
				}
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Gets/Sets a second piece of text in the header, right aligned.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string SecondaryText
		{
			get
			{
				return m_secondaryText;
			}
			set
			{
				// Null is stored as "" so the Length checks in layout and paint never see null.
				m_secondaryText = value ?? "";
				if (IsHandleCreated)
				{
					CalculateTextLayout();
				}
			}
		}

		/// <summary>
		/// Hidden from the property grid because SetHeaderStyle assigns the font.
		/// </summary>
		[Browsable(false)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		public HeaderStrip() : base()
		{
			InitializeComponent();
			Dock = DockStyle.Top;
			AutoSize = false;
			DoubleBuffered = true;
			// UserPaint lets OnPaintBackground and OnPaint draw the whole control, and double
			// buffering removes flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// SystemEvents is static and keeps this control reachable until Dispose removes the
			// handler.
			SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;

			SetHeaderStyle();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes track the system menu font; with a 9pt menu font, Large gives Arial bold at
		/// 12.75pt and Start gives it at 10.75pt.
		/// </summary>
		private void SetHeaderStyle()
		{
			var menuFont = SystemFonts.MenuFont;
			switch (m_headerStyle)
			{
				case HeaderStripStyle.Large:
					{
						Font = FontFactory.Create("Arial", menuFont.SizeInPoints + 3.75f, FontStyle.Bold);
						ForeColor = Color.White;
						break;
					}
				case HeaderStripStyle.Small:
					{
						Font = menuFont;
						ForeColor = Color.Black;
						break;
					}
				case HeaderStripStyle.Start:
					{
						Font = FontFactory.Create("Arial", menuFont.SizeInPoints + 1.75f, FontStyle.Bold);
						ForeColor = Color.White;
						break;
					}
				case HeaderStripStyle.Hidden:
					{
						Visible = false;
						// Returns before layout, since a hidden header paints nothing.
						return;
					}
			}
			if (IsHandleCreated)
			{
				CalculateTextLayout();
			}
		}

		private void CalculateTextLayout()
		{
			// With both texts empty, Height and the text bounds keep their previous values.
			if (Text.Length == 0 && SecondaryText.Length == 0)
			{
				return;
			}

			using (var gfx = CreateGraphics())
			{
				Size m_labelTextSize = TextRenderer.MeasureText(gfx, Text, Font);
				Size m_labelSecondaryTextSize = TextRenderer.MeasureText(gfx, SecondaryText, Font);
				int m_maxTextHeight = Math.Max(m_labelTextSize.Height, m_labelSecondaryTextSize.Height);
				// Height is the taller text plus 6 plus the bottom margin; a 19px text with a
				// margin of 1 gives 26. Setting Height can raise OnResize and re-enter this
				// method, but the second pass computes the same height, so the cycle stops.
				Height = m_maxTextHeight + 6 + Margin.Bottom;

				// Read after Height is set, so both rectangles use the new height.
				Rectangle clientRect = ClientRectangle;
				m_textBounds = new Rectangle(clientRect.Left, clientRect.Top + 1, clientRect.Width, clientRect.Height - 4);
				// Right-aligned in a box as wide as the measured secondary text.
				m_secondaryTextBounds = new Rectangle(clientRect.Left + clientRect.Width - m_labelSecondaryTextSize.Width, clientRect.Top + 1, m_labelSecondaryTextSize.Width, clientRect.Height - 4);
			}

			Invalidate();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			CalculateTextLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

            // Invalidates the old secondary area before layout and the new one after it, so the
            // right-aligned text is redrawn when a width change moves it; at width 200 with 50px
            // text, the box moves from x 150 to x 250 when the width becomes 300.
            if (SecondaryText.Length > 0)
			{
				Invalidate(m_secondaryTextBounds);
            }
            
			CalculateTextLayout();
            
			if (SecondaryText.Length > 0)
			{
				Invalidate(m_secondaryTextBounds);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			if (m_headerStyle == HeaderStripStyle.Hidden)
			{
				return;
			}

			// Retrieve Gradient Colours.
            var (gradientTopColor, gradientBottomColor) = GetGradientColours();

            // Paint background of the header using old MenuStrip gradients from Microsoft.
            var bounds = new Rectangle(0, 0,
                                       Math.Max(Width, e.ClipRectangle.X + e.ClipRectangle.Width),
                                       Math.Max(Height, e.ClipRectangle.Y + e.ClipRectangle.Height) - Margin.Bottom);
            // Guards the brush, since LinearGradientBrush throws for a rectangle with zero width
            // or height.
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                using (Brush gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds,
                                                                               gradientTopColor,
                                                                               gradientBottomColor,
                                                                               System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(gradientBrush, bounds);
                }
            }
		}

		/// <summary>
		/// Large and Start use the overflow-button gradient; Small uses the menu-strip gradient
		/// with End at the top and Begin at the bottom.
		/// </summary>
		private (Color, Color) GetGradientColours()
		{
			// Resolve top to bottom gradient colours (based on header style).
			if (m_headerStyle == HeaderStripStyle.Large || m_headerStyle == HeaderStripStyle.Start)
			{
                return (m_renderer.ColorTable.OverflowButtonGradientMiddle,
                        m_renderer.ColorTable.OverflowButtonGradientEnd);
            }
            else
            {
				return (m_renderer.ColorTable.MenuStripGradientEnd,
                        m_renderer.ColorTable.MenuStripGradientBegin);
            }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (m_headerStyle == HeaderStripStyle.Hidden)
			{
				return;
			}
			// We override the default rendering to center the label vertically and have no 'end' ellipses.
			TextRenderer.DrawText(e.Graphics, Text, Font, m_textBounds, ForeColor, TextFormatFlags.VerticalCenter);

			if (SecondaryText.Length > 0)
			{
				TextRenderer.DrawText(e.Graphics, SecondaryText, Font, m_secondaryTextBounds, ForeColor,
					TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
		}

		/// <summary>
		/// Reapplies the style so the font follows changes to the system menu font.
		/// </summary>
		private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			SetHeaderStyle();
		}

		private void m_headerLabel_Click(object sender, EventArgs e)
		{
			// Re-raises the click as this control's own Click event.
			InvokeOnClick(this, e);
		}
	}
}
