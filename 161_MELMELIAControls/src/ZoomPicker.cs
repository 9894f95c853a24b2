/*
 * A tool strip for choosing a zoom percentage, made of a text box, a drop-down of bookmarked
 * levels, and zoom-out and zoom-in buttons. Typed values are checked on Enter or when focus
 * leaves. An accepted value is rounded to one decimal place, raised through ZoomSelected and
 * written back with a percent sign. The zoom buttons step to the nearest bookmark above or below
 * the level returned by CurrentZoomLevel. Rejected input raises InvalidZoomEntered and puts the
 * current level back in the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Controls.Properties;

namespace MELMELIA.Controls
{
	public class ZoomPicker : XJToolStrip
	{
		ToolStripTextBox m_textBox;
		ToolStripDropDownButton m_dropDown;
		ToolStripButton m_zoomIn;
		ToolStripButton m_zoomOut;
		IEnumerable<ToolStripItem> m_additionalMenuItems;
		List<ToolStripMenuItem> m_zoomBookmarks = new List<ToolStripMenuItem>();

		/// <summary>
		/// Inclusive bounds applied only to typed values; bookmarks and the zoom buttons are not
		/// checked against them.
		/// </summary>
		decimal m_maxZoom = 6400;
		decimal m_minZoom = 1;
		
		public event EventHandler<ZoomSelectedEventArgs> ZoomSelected;
		public event EventHandler<InvalidZoomEventArgs> InvalidZoomEntered;

		public ZoomPicker()
		{
			InitialiseComponent();
			this.ClickThrough = true;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
		}
		
		/// <summary>
		/// Font, Text and Focused hide the strip's own members and forward to the text box, so they
		/// act on the zoom text.
		/// </summary>
		public new Font Font
		{
			get { return m_textBox.Font; }
			set { m_textBox.Font = value; }
		}

		public new string Text
		{
			get { return m_textBox.Text; }
			set { m_textBox.Text = value; }
		}
		
		public new bool Focused
		{
			get { return m_textBox.Focused; }
		}
		
		public decimal MaximumZoom
		{
			get { return m_maxZoom; }
			set { m_maxZoom = Math.Round(value, 1); }
		}

		public decimal MinimumZoom
		{
			get { return m_minZoom; }
			set { m_minZoom = Math.Round(value, 1); }
		}

		public IEnumerable<decimal> BookmarkedZoomLevels { get; private set; }
		public Func<decimal> CurrentZoomLevel { get; set; }

		/// <summary>
		/// Rebuilds the whole drop-down; extra items set earlier are appended again after the
		/// bookmarks.
		/// </summary>
		public void SetBookmarkedZoomLevels(params decimal[] zoomLevels)
		{
			this.BookmarkedZoomLevels = zoomLevels;
			InitialiseBookmarks();
		}
		
		/// <summary>
		/// Previously added extra items are removed first, so each call replaces the set rather
		/// than adding to it.
		/// </summary>
		public void SetAdditionalToolStripMenuItems(params ToolStripItem[] items)
		{
			if (m_additionalMenuItems != null)
				m_additionalMenuItems.ForEach(item => m_dropDown.DropDownItems.Remove(item));
				
			m_additionalMenuItems = null;
			m_dropDown.DropDownItems.AddRange(items);
			m_additionalMenuItems = items;
		}
		
		public void ZoomIn()
		{
			if (this.BookmarkedZoomLevels != null)
			{
				// CurrentZoomLevel must be set whenever bookmarks exist, or this call fails.
				var currentZoomLevel = this.CurrentZoomLevel();
				foreach(var zoomLevel in this.BookmarkedZoomLevels)
				{
					// Takes the first higher bookmark in the given order, which assumes ascending
					// order; with 50, 100, 200 and current 100 it picks 200. Nothing happens when
					// no bookmark is higher.
					if (zoomLevel > currentZoomLevel)
					{
						AcceptZoom(zoomLevel);
						return;
					}
				}
			}
		}

		public void ZoomOut()
		{
			if (this.BookmarkedZoomLevels != null)
			{
				var currentZoomLevel = this.CurrentZoomLevel();
				// Walking the bookmarks in reverse finds the nearest lower level; with 50, 100,
				// 200 and current 100 it picks 50.
				foreach (var zoomLevel in this.BookmarkedZoomLevels.Reverse())
				{
					if (zoomLevel < currentZoomLevel)
					{
						AcceptZoom(zoomLevel);
						return;
					}
				}
			}
		}
		
		public void UseLargeIcons(bool largeIcons)
		{
			if (largeIcons)
			{
				this.ImageScalingSize = new System.Drawing.Size(24,24);
				m_zoomIn.Image = Resources.zoomplus;
				m_zoomOut.Image = Resources.zoomminus;
			}
			else
			{
				this.ImageScalingSize = new System.Drawing.Size(16, 16);
				m_zoomIn.Image = Resources.zoomplus1616;
				m_zoomOut.Image = Resources.zoomminus1616;
			}
		}
		
		private void InitialiseComponent()
		{
			this.GripStyle = ToolStripGripStyle.Hidden;
			this.Margin = new Padding(0, 0, 0, 0);
			this.Padding = new Padding(0, 0, 0, 0);
			
			m_textBox = new ToolStripTextBox();
			m_dropDown = new ToolStripDropDownButton();
			m_zoomIn = new ToolStripButton();
			m_zoomOut = new ToolStripButton();
		
			m_dropDown.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
			m_dropDown.AutoSize = true;

			m_textBox.KeyDown += new KeyEventHandler(m_textBox_KeyDown);
			m_textBox.LostFocus += new EventHandler(m_textBox_LostFocus);

			m_zoomIn.DisplayStyle = ToolStripItemDisplayStyle.Image;
			m_zoomIn.Image = Resources.zoomplus;
			m_zoomIn.Text = "Zoom In";
			m_zoomIn.Click += new EventHandler(ZoomInClick);
			
			m_zoomOut.DisplayStyle = ToolStripItemDisplayStyle.Image;
			m_zoomOut.Image = Resources.zoomminus;
			m_zoomOut.Text = "Zoom Out";
			m_zoomOut.Click += new EventHandler(ZoomOutClick);

			// Replaces the images just assigned with the 16-pixel set, so small icons are the
			// default.
			UseLargeIcons(false);
			
			this.Items.Add(m_textBox);
			this.Items.Add(m_dropDown);
			this.Items.Add(m_zoomOut);
			this.Items.Add(m_zoomIn);
		}
		
		private void InitialiseBookmarks()
		{
			m_dropDown.DropDownItems.Clear();
			
			// Old bookmark items are disposed before new ones are created.
			if (m_zoomBookmarks != null) m_zoomBookmarks.ForEach(button => button.Dispose());
			m_zoomBookmarks.Clear();

			foreach(var zoomLevel in this.BookmarkedZoomLevels)
			{
				// For example, 33.333 rounds to 33.3 and shows as "33.3%", while 100.0 shows as
				// "100%". The rounded decimal goes in Tag for the click handler.
				var rounded = Math.Round(zoomLevel, 1);
				var button = new ToolStripMenuItem() {
								 DisplayStyle = ToolStripItemDisplayStyle.Text,
								 Text = string.Format("{0:0.##}%", rounded),
								 Tag = rounded,
								 Font = SystemFonts.DefaultFont };
				button.Click += new EventHandler(button_Click);
				m_dropDown.DropDownItems.Add(button);
				m_zoomBookmarks.Add(button);
			}
		
			if (m_additionalMenuItems != null)
				m_additionalMenuItems.ForEach(item => m_dropDown.DropDownItems.Add(item));
		}

		void button_Click(object sender, EventArgs e)
		{
			AcceptZoom((decimal)(sender as ToolStripItem).Tag);
		}
		
		void m_textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a bare Enter triggers the check.
			if (e.KeyData != Keys.Enter) return;
			CheckValidZoom();
		}
		
		void m_textBox_LostFocus(object sender, EventArgs e)
		{
			CheckValidZoom();
		}
		
		void ZoomInClick(object sender, EventArgs e)
		{
			ZoomIn();
		}

		void ZoomOutClick(object sender, EventArgs e)
		{
			ZoomOut();
		}
		
		void CheckValidZoom()
		{
			if (string.IsNullOrEmpty(m_textBox.Text)) { InvalidZoom(); return;}
			// An optional trailing percent sign is stripped, so "150%" and " 150 " both parse as
			// 150.
			var textbox = m_textBox.Text.Trim().TrimEnd('%');
			try
			{
				// Parsing follows the current culture, so the decimal separator depends on it.
				var zoom = decimal.Parse(textbox);
				if (zoom > this.MaximumZoom || zoom < m_minZoom) { InvalidZoom(); }
				else AcceptZoom(zoom);
			}
			catch (FormatException) { InvalidZoom(); }
			catch (OverflowException) { InvalidZoom(); }
		}
		
		void AcceptZoom(decimal zoom)
		{
			// Rounding comes before the event so listeners and the box see the same value; 125.46
			// becomes 125.5.
			var actualZoom = Math.Round(zoom, 1);
			if (this.ZoomSelected != null) ZoomSelected(this, new ZoomSelectedEventArgs(actualZoom));
			m_textBox.Text = string.Format("{0}%", actualZoom);
		}

		void InvalidZoom()
		{
			if (this.InvalidZoomEntered != null) InvalidZoomEntered(this, new InvalidZoomEventArgs(this.m_textBox.Text));
			// The current level is rounded to a whole number here, unlike accepted values; 33.33
			// shows as "33%".
			if (this.CurrentZoomLevel != null) m_textBox.Text = string.Format("{0}%", Math.Round(this.CurrentZoomLevel()));
			// Selects all the text so the user can type straight over it.
			m_textBox.SelectionStart = 0;
			m_textBox.SelectionLength = m_textBox.Text.Length;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_zoomBookmarks != null)
				{
					m_zoomBookmarks.ForEach(item => item.Dispose());
					m_zoomBookmarks.Clear();
				}
				if (m_dropDown != null) m_dropDown.Dispose();
				if (m_textBox != null)
				{
					// Removal works with new delegates because delegates compare equal when they
					// share target and method.
					m_textBox.KeyDown -= new KeyEventHandler(m_textBox_KeyDown);
					m_textBox.LostFocus -= new EventHandler(m_textBox_LostFocus);
					m_textBox.Dispose();
				}
				
				// Releases the owner's callback so the strip stops referencing it.
				this.CurrentZoomLevel = null;
			}
			
			base.Dispose(disposing);
		}
	}
	
	/// <summary>
	/// Hosts a ZoomPicker as an item the designer offers on tool strips and status strips.
	/// </summary>
	[System.Windows.Forms.Design.ToolStripItemDesignerAvailability(System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ToolStrip | System.Windows.Forms.Design.ToolStripItemDesignerAvailability.StatusStrip)] 
	public class ZoomPickerToolStripItem : ToolStripControlHost
	{
		public ZoomPickerToolStripItem() : base(new ZoomPicker())
		{
		}
		
		public ZoomPicker ZoomPicker { get { return this.Control as ZoomPicker; } }
	}
	
	public class InvalidZoomEventArgs : EventArgs
	{
		/// <summary>
		/// The text as entered, captured before the box is reset.
		/// </summary>
		public string CandidateString { get; private set; }

		public InvalidZoomEventArgs(string invalidString)
		{
			this.CandidateString = invalidString;
		}
	}

	public class ZoomSelectedEventArgs : EventArgs
	{
		public decimal ZoomLevel { get; private set; }

		public ZoomSelectedEventArgs(decimal zoom)
		{
			this.ZoomLevel = zoom;
		}
	}
}
