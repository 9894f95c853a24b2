/*
 * An immutable three-slot connection score set in the order Shorts, Opens, Quality. It applies,
 * serialises, parses and combines in the same way as PcolaScoreSet, using ScoreArray for the order
 * because it is not enumerable itself.
 */
using System;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public sealed class SoqScoreSet : IEquatable<SoqScoreSet>
	{

		public static SoqScoreSet MakeMelmeliaSet(
			PcolaSoqScore s,
			PcolaSoqScore o)
		{
			// Quality is fixed at None, worth 0, so under MelmeliaDefault the best possible result
			// is F, F giving 0.40 + 0.40 = 0.80.
			return new SoqScoreSet(s, o, PcolaSoqScore.None);
		}

		/// <summary>
		/// All three slots are NotSet. It serialises as "???" and applies to 0.
		/// </summary>
		public static SoqScoreSet Empty { get; } = new SoqScoreSet(PcolaSoqScore.NotSet);

		public PcolaSoqScore Shorts { get; }
		public PcolaSoqScore Opens { get; }
		public PcolaSoqScore Quality { get; }

		/// <summary>
		/// This order fixes both string forms and must match the character positions read by
		/// TryParse.
		/// </summary>
		private PcolaSoqScore[] ScoreArray => new[] { Shorts, Opens, Quality };

		public SoqScoreSet(PcolaSoqScore score)
			: this(score, score, score)
		{ }
		public SoqScoreSet(PcolaSoqScore s, PcolaSoqScore o, PcolaSoqScore q)
		{
			Shorts = s;
			Opens = o;
			Quality = q;
		}

		public decimal Apply(SoqWeightSet weight)
			=> Shorts.Value * weight.Shorts
				+ Opens.Value * weight.Opens
				+ Quality.Value * weight.Quality;

		public override string ToString()
			=> ScoreArray.Select(c => (char)c).StringJoin(", ");
		public string BoardFileString
			=> $"\"{string.Concat(ScoreArray.Select(c => (char)c))}\"";

		public override bool Equals(object obj)
			=> Equals(obj as SoqScoreSet);
		public bool Equals(SoqScoreSet other)
		{
			return other != null &&
				Shorts == other.Shorts &&
				Opens == other.Opens &&
				Quality == other.Quality;
		}
		public override int GetHashCode()
			=> HashCode.Combine(Shorts, Opens, Quality);

		/// <summary>
		/// Takes exactly three unquoted characters, so the quotes from BoardFileString must be
		/// removed first. Null, another length or an unknown character gives false.
		/// </summary>
		public static bool TryParse(string value, out SoqScoreSet scoreSet)
		{
			if (value?.Length == 3
				&& PcolaSoqScore.TryParse(value[0], out PcolaSoqScore s)
				&& PcolaSoqScore.TryParse(value[1], out PcolaSoqScore o)
				&& PcolaSoqScore.TryParse(value[2], out PcolaSoqScore q))
			{
				scoreSet = new SoqScoreSet(s, o, q);
				return true;
			}
			scoreSet = null;
			return false;
		}

		public SoqScoreSet CombineWith(SoqScoreSet other)
			=> CombineScores(this, other);
		/// <summary>
		/// Each slot keeps the higher combine priority, so Ignored wins over Full and NotSet loses
		/// to everything.
		/// </summary>
		public static SoqScoreSet CombineScores(SoqScoreSet a, SoqScoreSet b)
		{
			return new SoqScoreSet(
					PcolaSoqScore.Max(a.Shorts, b.Shorts),
					PcolaSoqScore.Max(a.Opens, b.Opens),
					PcolaSoqScore.Max(a.Quality, b.Quality));
		}
	}
}
