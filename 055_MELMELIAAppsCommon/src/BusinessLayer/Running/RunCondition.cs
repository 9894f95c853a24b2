/*
 * Holds overrides for a run condition: whether it is expanded, a flag recording that expansion was
 * set explicitly, and an optional forced result.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public class RunCondition
	{
		private bool m_expanded;
		private bool m_expandedOverridden;

		private bool? m_forcedResult;

		public RunCondition(bool expanded)
		{
			m_expanded = expanded;
		}

		public bool IsExpandedOverridden => m_expandedOverridden;

		public bool Expanded
		{
			get { return m_expanded; }
			set
			{
				m_expanded = value;
				m_expandedOverridden = true;
			}
		}

		public bool IsForcedResult => m_forcedResult != null;
		/// <summary>
		/// Throws when no result is forced, so check IsForcedResult first.
		/// </summary>
		public bool GetForcedResult => m_forcedResult.Value;

		public void SetForcedResult(bool? forced)
		{
			m_forcedResult = forced;
		}
	}
}
