/*
 * One row of a two-sided parameter comparison: a name with its value from each side, rendered as
 * tab-separated text for display and the clipboard.
 */
using System.Diagnostics;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
	[DebuggerDisplay("{Name}: {Value1}, {Value2}")]
	public class ComparedParameterViewModel : INamedParameter, IClipboardData
	{
		public string Name { get; set; }
		public string Value1 { get; set; }
		public string Value2 { get; set; }
		public bool IsHighlighted { get; set; }

		public override string ToString()
		{
			return Name + "\t" + Value1 + "\t" + Value2;
		}

		public string GetClipboardData()
		{
			return Name + "\t" + Value1 + "\t" + Value2;
		}
	}
}
