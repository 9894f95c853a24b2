namespace MELMELIA.Controls.List
{
	/// <summary>
	/// Interace for a control that, when loaded in-place, allows its value to be retrieved via <see cref="GLReturnText"/>.
	/// </summary>
	public interface GLEmbeddedControl
	{
		GLItem Item
		{
			get; set;
		}
		GLSubItem SubItem
		{
			get; set;
		}
		GlacialList ListControl
		{
			get; set;
		}

		string GLReturnText();
		bool GLLoad(GLItem item, GLSubItem subItem, GlacialList listctrl);
		void GLUnload();
	}

	/// <summary>
	/// Kind of control embedded in place for editing a cell.
	/// </summary>
	public enum GLActivatedEmbeddedTypes
	{
		None,
		UserType,
		TextBox,
		ComboBox,
		DateTimePicker
	}
}
