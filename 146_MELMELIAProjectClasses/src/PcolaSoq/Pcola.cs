/*
 * Holds one device's five-part score set and its list of Soq connections, and caches three
 * figures: a weighted overall device score, and the sum and average of the connection scores. The
 * score set in effect is the explicit override if there is one, otherwise the auto scores,
 * otherwise the parent group's default. Dirty flags drive lazy recalculation: setters mark this
 * item and its group, each Soq reports changes upward through MarkConnectionScoresDirtyUpwards,
 * and MarkConnectionScoresDirtyDownwards forces every connection to recompute. Weights are read
 * from Parent, so a Parent must be set before any score is read.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public class Pcola
	{
		private decimal m_overallDeviceScore;
		private decimal m_overallConnectionScore;
		private decimal m_averageConnectionScore;

		private readonly List<Soq> m_connections = new List<Soq>();
		private PcolaScoreSet m_deviceScores;
		private PcolaScoreSet m_autoScores;

		public DeviceRef Device { get; }
		public DeviceDescriptor DeviceAsDescriptor => Device.ToDescriptor();
		public PcolaGroup Parent { get; internal set; }
		public bool AreScoresOverridden { get; private set; }
		public IEnumerable<Soq> Connections => m_connections;
		public PcolaWeightSet Weights => Parent.DeviceWeights;
		public SoqWeightSet ConnectionWeights => Parent.ConnectionWeights;

		public PcolaScoreSet Scores
		{
			// With neither set is present, this reads Parent.DefaultDeviceScores, which throws
			// when Parent is null.
			get => m_deviceScores ?? m_autoScores ?? Parent.DefaultDeviceScores;
			set
			{
				// Assigning null removes the override: AreScoresOverridden becomes false and reads
				// fall back to the auto scores. The comparison is by reference, so a distinct but
				// equal set still marks the score dirty.
				if (m_deviceScores != value)
				{
					m_deviceScores = value;
					IsDeviceScoreDirty = true;
					AreScoresOverridden = (value != null);
					if (Parent != null)
						Parent.IsDeviceScoreDirty = true;
				}
			}
		}
		public PcolaScoreSet AutoScores
		{
			get => m_autoScores;
			set
			{
				if (m_autoScores != value)
				{
					m_autoScores = value;
					// Auto scores are hidden while an override is in effect, so they only dirty
					// the device score when there is no override. A flag that is already dirty is
					// kept, and the parent's flag is only ever raised here.
					IsDeviceScoreDirty = IsDeviceScoreDirty || AreScoresOverridden == false;
					if (Parent != null)
						Parent.IsDeviceScoreDirty = Parent.IsDeviceScoreDirty || IsDeviceScoreDirty;
				}
			}
		}
		public decimal OverallDeviceScore
		{
			get
			{
				if (IsDeviceScoreDirty)
				{
					// Example: polar default weights 0.30, 0.20, 0.20, 0.20, 0.10 with scores F,
					// P, F, F, N give 0.30 + 0.10 + 0.20 + 0.20 + 0 = 0.80.
					m_overallDeviceScore = Scores.Apply(Weights);
					IsDeviceScoreDirty = false;
				}
				return m_overallDeviceScore;
			}
		}
		public decimal OverallConnectionScore
		{
			get
			{
				if (AreConnectionScoresDirty)
					RecalculateConnectionScores();
				return m_overallConnectionScore;
			}
		}
		public decimal AverageConnectionScore
		{
			get
			{
				if (AreConnectionScoresDirty)
					RecalculateConnectionScores();
				return m_averageConnectionScore;
			}
		}
		/// <summary>
		/// Starts true so that the first read computes the value.
		/// </summary>
		internal bool IsDeviceScoreDirty { get; set; } = true;
		internal bool AreConnectionScoresDirty { get; private set; } = true;

		public Pcola(PcolaGroup group, DeviceRef device)
		{
			this.Parent = group;
			this.Device = device;
		}
		public Pcola(PcolaGroup group, DeviceRef device, PcolaScoreSet scores)
			: this(group, device)
		{
			this.Scores = scores;
		}

		public bool IsForReference(string reference)
			=> this.Device.Reference == reference;

		/// <summary>
		/// Reading each OverallScore also recalculates any connection whose own flag is dirty. Sum
		/// returns 0 for an empty list, but Average throws on one, so the Any check supplies 0
		/// instead.
		/// </summary>
		private void RecalculateConnectionScores()
		{
			m_overallConnectionScore = m_connections.Sum((c) => c.OverallScore);
			m_averageConnectionScore = Connections.Any() ? Connections.Average((c) => c.OverallScore) : 0.0m;
			AreConnectionScoresDirty = false;
		}

		/// <summary>
		/// Also clears the cache of every connection so each reapplies its weights on the next
		/// read. The group is not notified.
		/// </summary>
		internal void MarkConnectionScoresDirtyDownwards()
		{
			AreConnectionScoresDirty = true;
			foreach (Soq connection in m_connections)
				connection.IsScoreDirty = true;
		}
		/// <summary>
		/// Leaves each Soq's own cached score untouched and raises the group's flag.
		/// </summary>
		internal void MarkConnectionScoresDirtyUpwards()
		{
			AreConnectionScoresDirty = true;
			if (Parent != null)
				Parent.IsConnectionScoreDirty = true;
		}

		/// <summary>
		/// Does not check for duplicates, so the same pin can be added twice. AddOrUpdateConnection
		/// is the path that checks.
		/// </summary>
		public Soq AddConnection(PinRef connection, SoqScoreSet scores = null)
		{
			Soq soq = new Soq(this, connection, scores);
			m_connections.Add(soq);
			MarkConnectionScoresDirtyUpwards();
			return soq;
		}
		public void AddConnectionRange(IEnumerable<(PinRef, SoqScoreSet)> items)
		{
			foreach ((PinRef pin, SoqScoreSet scores) in items)
				AddConnection((pin, scores));
		}
		public void AddConnectionRange(IEnumerable<PinRef> connections)
		{
			foreach (PinRef pin in connections)
				AddConnection(pin);
		}

		public Soq AddOrUpdateConnection(PinRef pin, SoqScoreSet scores)
		{
			// Matches with PinRef.Equals and updates only the first match.
			Soq existing = m_connections.Find((c) => c.Connection.Equals(pin));
			if (existing != null)
			{
				existing.Scores = scores;
				return existing;
			}
			else
				return AddConnection(pin, scores);
		}

		public void RemoveConnection(PinRef pin)
		{
			Soq existing = m_connections.Find((c) => c.Connection.Equals(pin));
			if (existing != null)
			{
				m_connections.Remove(existing);
				MarkConnectionScoresDirtyUpwards();
			}
		}

		public Pcola DeepCopy(PcolaGroup into = null)
		{
			// Score sets are shared rather than copied. Their properties are get-only. Going
			// through the Scores setter recalculates AreScoresOverridden from m_deviceScores.
			Pcola copy = new Pcola(into ?? this.Parent, this.Device)
			{
				Scores = m_deviceScores,
				AutoScores = m_autoScores
			};
			foreach (Soq oldSoq in m_connections)
			{
				// oldSoq.Scores returns SoqScoreSet.Empty when no scores were stored, so the copy
				// holds Empty rather than null. The Soq constructor never sets
				// AreScoresOverridden, so the next line copies it.
				Soq newSoq = copy.AddConnection(oldSoq.Connection, oldSoq.Scores);
				newSoq.AreScoresOverridden = oldSoq.AreScoresOverridden;
			}
			return copy;
		}

		/// <summary>
		/// Tuple form used by the pair overload of AddConnectionRange.
		/// </summary>
		internal Soq AddConnection((PinRef, SoqScoreSet) item)
			=> AddConnection(item.Item1, item.Item2);

		public override string ToString()
			=> $"{Device.DisplayName}: {Scores.BoardFileString}";
	}
}
