using System.Windows.Forms;

namespace MELMELIA.Controls;

public static class ComboBoxExtensions
{
	/// <summary>
	/// The drop-down is never made narrower than the box itself.
	/// </summary>
	public static void EnsureDropDownIsWideEnoughForItems( this ComboBox box )
	{
		int width = box.Width;
		foreach( var item in box.Items )
		{
			// Trailing spaces are ignored when measuring each item's text.
			var sz = TextRenderer.MeasureText( item.ToString()!.TrimEnd(), box.Font );
			if( sz.Width > width )
			{
				// Additionally add a pixel for a possible border around the item
				width = sz.Width + 1;
			}
		}

		box.DropDownWidth = width;
	}
}
