using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
	public class ColorComboBox : ComboBox
	{
		public event EventHandler SelectedColorChanged;

		private Color m_customColor = Color.Empty;

		private Color m_selectedColor = Color.Empty;

		public ColorComboBox()
		{
			// IntegralHeight is off, so all 20 visible entries fit without the list height being
			// rounded.
			MaxDropDownItems = 20;
			IntegralHeight = false;
			Sorted = false;
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;

			// The list is filled only at run time, so the designer never serialises the colours as
			// items.
			if ( !Melmelia.InDesignMode )
			{
				PopulateItems();
			}
		}

		/// <summary>
		/// Gets Selected Color from the list or a Custom Color
		/// </summary>
		public Color SelectedColor
		{
			get => m_selectedColor;
			private set
			{
				if ( value != m_selectedColor )
				{
					m_selectedColor = value;
					OnSelectedColorChanged();
				}
			}
		}

		/// <summary>
		/// Sets a Custom Color which is displayed as the last index in the combobox.
		/// </summary>
		public Color CustomColor
		{
			set
			{
				// The custom colour, when there is one, is always the last item, so it is removed
				// before it is replaced.
				if ( m_customColor != Color.Empty )
				{
					Items.RemoveAt( Items.Count - 1 );
				}

				m_customColor = value;

				// Setting Color.Empty removes the custom entry without adding a new one.
				if ( m_customColor != Color.Empty )
				{
					Items.Add( m_customColor );
					SelectedIndex = Items.Count - 1;
					SelectedColor = value;
				}
			}
		}
		/// <summary>
		/// Selects ithe corresponding item in the combobox, or sets the colour as the CustomColor if not found
		/// </summary>
		public void SelectItem( Color colour )
		{
			foreach ( var item in Items )
			{
				// Color equality compares name and state as well as ARGB, so a colour with the
				// same value but a different name lands in the custom slot.
				if ( (Color) item == colour )
				{
					SelectedItem = item;
					return;
				}
			}

			CustomColor = colour;
		}

		/// <summary>
		/// Overrides the OnSelectedColorChanged Change event
		/// </summary>
		protected virtual void OnSelectedColorChanged()
		{
			SelectedColorChanged?.Invoke( this, EventArgs.Empty );
		}

		/// <summary>
		/// Overrides SelectedIndex Changed property
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedIndexChanged( EventArgs e )
		{
			base.OnSelectedIndexChanged( e );
			// Every item is a Color, so the pattern holds as long as an item is selected.
			if ( SelectedItem is Color color )
			{
				SelectedColor = color;
			}
		}

		/// <summary>
		/// Populates the combobox with list of colors
		/// </summary>
		private void PopulateItems()
		{
			Items.Add( Color.Black );
			Items.Add( Color.White );
			Items.Add( Color.Maroon );
			Items.Add( Color.Green );
			Items.Add( Color.Olive );
			Items.Add( Color.Navy );
			Items.Add( Color.Purple );
			Items.Add( Color.Teal );
			Items.Add( Color.Silver );
			Items.Add( Color.Gray );
			Items.Add( Color.Red );
			Items.Add( Color.Lime );
			Items.Add( Color.Yellow );
			Items.Add( Color.Blue );
			Items.Add( Color.Magenta );
			Items.Add( Color.Cyan );
			Items.Add( Color.Crimson );
			Items.Add( Color.Gold );
			Items.Add( Color.LightGray );
		}

		/// <summary>
		/// Overrides the base method to display Colors .
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			// An index of -1 means there is no item to draw, such as an empty edit area.
			if ( e.Index > -1 )
			{
				var bkColor = (e.State & DrawItemState.Focus) == 0 ?
					SystemColors.Window :
					SystemColors.Highlight;

				using ( var brush = new SolidBrush( bkColor ) )
				{
					e.Graphics.FillRectangle( brush, e.Bounds );
				}

				double width = 11;
				int leftRectPadding = 2;
				// The swatch sits 10% down the item height. It is an 11 px square whose fill is
				// inset 1 px inside the black border.
				double topRectPadding = e.Bounds.Height * .1;
				double leftFontPadding = 15;
				var color = (Color) Items[ e.Index ]!;

				using ( var pen = new Pen( Color.Black ) )
				using ( var brsh = new SolidBrush( color ) )
				{
					e.Graphics.DrawRectangle( pen, e.Bounds.Left + leftRectPadding, e.Bounds.Top + (int) topRectPadding, (int) width, (int) width );
					e.Graphics.FillRectangle( brsh, e.Bounds.Left + leftRectPadding + 1, e.Bounds.Top + (int) topRectPadding + 1, (int) width - 1, (int) width - 1 );
				}

				Size sz = TextRenderer.MeasureText( "Color", e.Font );
				// The text is centred vertically. For example, a 20 px item with 13 px text gets a
				// top padding of 3.5, truncated to 3.
				double topFontPadding = (e.Bounds.Height - sz.Height) / 2f;

				var foreColor = bkColor == SystemColors.Window ? SystemColors.WindowText : SystemColors.HighlightText;
				var pnt = new Point( e.Bounds.Left + (int) leftFontPadding, e.Bounds.Top + (int) topFontPadding );

				// The last item is labelled "Custom" only while a custom colour is set.
				var text = m_customColor != Color.Empty && e.Index == Items.Count - 1 ? "Custom" : color.Name;
				TextRenderer.DrawText( e.Graphics, text, e.Font, pnt, foreColor );
			}
		}
	}
}
