/*
 * Editable combo box that tracks a positive font size. Typed text or a committed list choice that
 * parses to a float above zero updates SelectedFontSize and raises SelectedFontSizeChanged.
 * Invalid text is restored to the last good size when focus leaves, and typing is limited to
 * digits, backspace and the decimal separator.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
	public class FontSizeComboBox : ComboBox
	{
		private float m_fontSize;
		private const float MIN_FONT_SIZE = 0;

		public event EventHandler SelectedFontSizeChanged;

		public float SelectedFontSize
		{
			get
			{
				return m_fontSize;
			}
			// Raises the event on every valid parse, even when the new value equals the old one.
			private set
			{
				m_fontSize = value;
				if (SelectedFontSizeChanged != null)
				{
					SelectedFontSizeChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Sets Text, so OnTextChanged parses it and updates SelectedFontSize; for example,
		/// Populate(12) yields a SelectedFontSize of 12.
		/// </summary>
		public void Populate(float size)
		{
			if (size <= MIN_FONT_SIZE)
			{
				throw (new ArgumentException("Argument is less than minimum valid size"));
			}
			Text = size.ToString();
		}

		private bool IsValidSelection(string text, out float result)
		{
			// Parses with the current culture and NumberStyles.Any; for example, "10.5" gives 10.5
			// in an invariant-style culture, while "0" or "-3" parse but fail the above-zero test.
			return float.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result) && result > MIN_FONT_SIZE;
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			float selectedSize;
			if (IsValidSelection(SelectedItem.ToString(), out selectedSize))
			{
				SelectedFontSize = selectedSize;
			}
			base.OnSelectionChangeCommitted(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			float newSize;
			if (IsValidSelection(Text, out newSize))
			{
				SelectedFontSize = newSize;
			}
			base.OnTextChanged(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			float dummyValue;
			if (!IsValidSelection(Text, out dummyValue))
			{
				// Restores the last valid size, such as "abc" reverting to "12".
				Text = m_fontSize.ToString();
			}
			base.OnLeave(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Only digits, backspace and the current culture's decimal separator can be typed.
			if (e.KeyChar == '\b' || e.KeyChar.ToString() == CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
			{
				return;
			}

			// Any other non-digit is marked handled, so it never reaches the text.
			if (!char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}
	}
}
