/*
 * Scores one connection pin of a Pcola and caches the weighted OverallScore. The weights come from
 * the parent Pcola's group. Changing Scores marks this cache dirty and pushes the change up
 * through the parent.
 */
namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public class Soq
	{
		private decimal m_overallScore;
		private SoqScoreSet m_scores;

		public PinRef Connection { get; }
		public Pcola Parent { get; }
		/// <summary>
		/// The Scores setter does not maintain this flag, so callers set it. It only changes
		/// ToString.
		/// </summary>
		public bool AreScoresOverridden { get; set; }
		public SoqWeightSet Weights => Parent.ConnectionWeights;
		public SoqScoreSet Scores
		{
			// Unset scores read as Empty, which applies to 0.
			get => m_scores ?? SoqScoreSet.Empty;
			set
			{
				if (m_scores != value)
				{
					m_scores = value;
					IsScoreDirty = true;
					// A null Parent is tolerated here, but OverallScore reads Weights through
					// Parent.
					Parent?.MarkConnectionScoresDirtyUpwards();
				}
			}
		}

		public decimal OverallScore
		{
			get
			{
				if (IsScoreDirty)
				{
					// Example: MelmeliaDefault weights 0.40, 0.40, 0.20 with F, P, N give 0.40 +
					// 0.20 + 0 = 0.60.
					m_overallScore = Scores.Apply(Weights);
					IsScoreDirty = false;
				}
				return m_overallScore;
			}
		}

		internal bool IsScoreDirty { get; set; } = true;

		public Soq(Pcola parent, PinRef connection)
		{
			Parent = parent;
			Connection = connection;
		}
		public Soq(Pcola parent, PinRef connection, SoqScoreSet scores)
			: this(parent, connection)
		{
			Scores = scores;
		}

		public override string ToString()
		{
			if (AreScoresOverridden)
				return $"{Connection} := {Scores}";
			else
				return Connection.ToString();
		}
	}
}
