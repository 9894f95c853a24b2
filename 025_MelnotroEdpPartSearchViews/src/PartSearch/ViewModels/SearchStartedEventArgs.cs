/*
 * Carries one settable flag, IsSearchMore, to handlers when a search starts.
 */
using System;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
	public class SearchStartedEventArgs : EventArgs
	{
		public bool IsSearchMore { get; set; }

		public SearchStartedEventArgs(bool isSearchMore)
		{
			IsSearchMore = isSearchMore;
		}
	}
}
