/*
 * Five weights, one per PcolaScoreSet slot, used by PcolaScoreSet.Apply. A set is flagged valid
 * only when the weights sum to exactly one. The presets include the polar and non-polar defaults.
 */
using System;
using System.Globalization;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public sealed class PcolaWeightSet : ICanBeFlaggedValid, IEquatable<PcolaWeightSet>
	{
		private const decimal m_oneFifth = 0.2m;

		/// <summary>
		/// 0.2 × 5 sums to exactly 1.0 in decimal, so this set is valid.
		/// </summary>
		public static PcolaWeightSet Equal { get; } = new PcolaWeightSet();

		public static PcolaWeightSet MelmeliaPolarDefault { get; } = new PcolaWeightSet(
				0.30m, 0.20m, 0.20m, 0.20m, 0.10m);

		/// <summary>
		/// Orientation weight 0 lines up with the non-polar score sets, which mark orientation as
		/// Ignored.
		/// </summary>
		public static PcolaWeightSet MelmeliaNonPolarDefault { get; } = new PcolaWeightSet(
				0.35m, 0.25m, 0.00m, 0.25m, 0.15m);

		public decimal Present { get; }
		public decimal Correct { get; }
		public decimal Orientation { get; }
		public decimal Live { get; }
		public decimal Aligned { get; }
		public bool IsValid { get; }

		private decimal[] WeightArray => new[] { Present, Correct, Orientation, Live, Aligned };

		public PcolaWeightSet()
			: this(m_oneFifth, m_oneFifth, m_oneFifth, m_oneFifth, m_oneFifth)
		{ }

		public PcolaWeightSet(decimal p, decimal c, decimal o, decimal l, decimal a)
		{
			Present = p;
			Correct = c;
			Orientation = o;
			Live = l;
			Aligned = a;
			// An exact decimal comparison with no tolerance, unlike SoqWeightSet. Weights of 0.30,
			// 0.20, 0.20, 0.20, 0.09 sum to 0.99 and are flagged invalid. Invalid sets are still
			// constructed and usable.
			IsValid = p + c + o + l + a == decimal.One;
		}

		/// <summary>
		/// The display form rounds to two decimal places with midpoint-to-even. BoardFileString
		/// writes each weight in full with the invariant culture.
		/// </summary>
		public override string ToString()
			=> WeightArray.StringJoin(", ", (decimal w) => w.ToTwoDpString(MidpointRounding.ToEven, CultureInfo.InvariantCulture));
		public string BoardFileString
			=> WeightArray.StringJoin(", ", (decimal w) => w.ToString(CultureInfo.InvariantCulture));

		public override bool Equals(object obj)
			=> Equals(obj as PcolaWeightSet);
		/// <summary>
		/// Compares values, so 0.3m equals 0.30m under decimal equality.
		/// </summary>
		public bool Equals(PcolaWeightSet other)
		{
			return other != null
				&& Present == other.Present
				&& Correct == other.Correct
				&& Orientation == other.Orientation
				&& Live == other.Live
				&& Aligned == other.Aligned;
		}

		public override int GetHashCode()
			=> HashCode.Combine(Present, Correct, Orientation, Live, Aligned);
	}
}
