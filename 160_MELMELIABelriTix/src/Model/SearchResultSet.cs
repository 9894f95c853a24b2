/*
 * Turns search results into a read-only list view. Each result becomes a row with its document
 * title, plus its file title when DisplayFileTitles is set, tagged with its URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.BelriTix.Business.Search;

namespace MELMELIA.BelriTix.Model
{
	class SearchResultSet : ReadOnlyListViewModel
	{
		private readonly IEnumerable<SearchResult>	m_results;

		public bool DisplayFileTitles { get; set; }

		public SearchResultSet(IEnumerable<SearchResult> results)
		{
			m_results = results;
		}

		/// <summary>
		/// Rows are rebuilt on each read, so a change to DisplayFileTitles shows on the next read.
		/// </summary>
		public override IEnumerable<IListViewRow> Rows => m_results.Select(r => new ListViewRow(r.DocumentTitle, DisplayFileTitles ? r.FileTitle : "") { Tag = r.Uri });

		public override IEnumerable<IListViewColumn> Columns
		{
			get
			{
				// With no results, there is no Page column.
				if (m_results.Any())
					yield return new ListViewColumn("Page");
				if (DisplayFileTitles)
					yield return new ListViewColumn("Section");
			}
		}
	}
}
