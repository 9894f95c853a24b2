/*
 * Shows a list of ReleaseVersionInfo entries, building one CompatVersionListItem for each and
 * giving it the box's VersionColor.
 */
using System.Drawing;
using System.ComponentModel;
using MELMELIA.Preamble;

namespace MELMELIA.Controls.ExtendedListBox
{
	[NonDesignable]
	public class CompatVersionListBox : ExtendedListBox<ReleaseVersionInfo>
	{
		[Category("Appearance")]
		public Color VersionColor { get; set; } = Color.Black;

		internal override ExtendedListBoxItem CreateControl(ReleaseVersionInfo item)
		{
			// The colour is read at the moment each item is built.
			return new CompatVersionListItem(item)
			{
				VersionColor = VersionColor
			};
		}
	}
}
