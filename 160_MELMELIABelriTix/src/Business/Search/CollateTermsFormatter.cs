/*
 * Serves as a Lucene highlighter formatter that leaves text unchanged and collects each distinct
 * fragment that scored above zero or had no token group; Clear starts a fresh set.
 */
using System.Collections.Generic;
using Lucene.Net.Search.Highlight;

namespace MELMELIA.BelriTix.Business.Search
{
  internal class CollateTermsFormatter : IFormatter
  {
    private HashSet<string> m_terms = new HashSet<string>();

    public IEnumerable<string> Terms => m_terms;

    public void Clear()
    {
      m_terms = new HashSet<string>();
    }

    string IFormatter.HighlightTerm(string originalText, TokenGroup tokenGroup)
    {
      if (tokenGroup == null || tokenGroup.TotalScore > 0)
      {
        m_terms.Add(originalText);
      }

      return originalText;
    }
  }
}
