/*
 * Three weights for SoqScoreSet.Apply: shorts, opens and quality. Validity allows a rounding
 * tolerance on the sum, unlike the exact check in PcolaWeightSet.
 */
using System;
using System.Globalization;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public sealed class SoqWeightSet : ICanBeFlaggedValid, IEquatable<SoqWeightSet>
	{
		public static SoqWeightSet Equal { get; } = new SoqWeightSet();

		public static SoqWeightSet MelmeliaDefault { get; } = new SoqWeightSet(
				0.40m, 0.40m, 0.20m);

		private const decimal m_tolerance = 0.01m;

		public decimal Shorts { get; }
		public decimal Opens { get; }
		public decimal Quality { get; }
		public bool IsValid { get; }

		private decimal[] WeightArray => new[] { Shorts, Opens, Quality };

		/// <summary>
		/// 0.33 × 3 = 0.99, which falls within the tolerance and so is valid. An all-Full set
		/// scores 0.99 under these weights, not 1.
		/// </summary>
		public SoqWeightSet()
			: this(0.33m, 0.33m, 0.33m)
		{ }
		public SoqWeightSet(decimal s, decimal o, decimal q)
		{
			Shorts = s;
			Opens = o;
			Quality = q;
			// Example: 0.40 + 0.40 + 0.21 = 1.01 is off by 0.01 and is valid. A total of 1.02 is
			// invalid.
			IsValid = Math.Abs(s + o + q - decimal.One) <= m_tolerance;
		}

		public override string ToString()
			=> WeightArray.StringJoin(", ", (decimal w) => w.ToTwoDpString(MidpointRounding.ToEven, CultureInfo.InvariantCulture));
		public string BoardFileString
			=> WeightArray.StringJoin(", ", (decimal w) => w.ToString(CultureInfo.InvariantCulture));

		public override bool Equals(object obj)
			=> Equals(obj as SoqWeightSet);
		public bool Equals(SoqWeightSet other)
		{
			return other != null
				&& Shorts == other.Shorts
				&& Opens == other.Opens
				&& Quality == other.Quality;
		}
		public override int GetHashCode()
			=> HashCode.Combine(Shorts, Opens, Quality);
	}
}
