using System;

namespace MELMELIA.Preamble
{
	/// <summary>
	/// Marker for the keyword used by enumeration values when output to preambles.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class PreambleOutputAttribute : Attribute
	{
		/// <summary>
		/// Gets keyword in input preambles that this enum will be parsed from and will be output to 
		/// output preambles.
		/// </summary>
		public string Text { get; }

		/// <summary>
		/// The text is stored exactly as given, with no check for null or empty. Whatever is passed
		/// here is what TryGetPreambleText returns.
		/// </summary>
		public PreambleOutputAttribute(string text)
		{
			Text = text;
		}
	}
}
