/*
 * A read-only list showing one row with the error message, tagged with the default URI as its
 * target.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BelriTix.Model
{
    class ErrorResultSet : ReadOnlyListViewModel
    {
        private readonly string m_errorMessage;
        private readonly Uri m_defaultUri;

        public ErrorResultSet(string errorMessage, Uri defaultUri)
        {
            m_errorMessage = errorMessage;
            m_defaultUri = defaultUri;
        }           
        
        /// <summary>
        /// Builds a new one-element array on each access.
        /// </summary>
        public override IEnumerable<IListViewRow> Rows => new[] { new ListViewRow(m_errorMessage) { Tag = m_defaultUri } };
    }
}
