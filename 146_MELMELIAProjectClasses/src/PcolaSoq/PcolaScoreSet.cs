/*
 * An immutable set of five device scores in the order Present, Correct, Orientation, Live,
 * Aligned. That enumeration order defines both string forms and the character positions TryParse
 * reads. Apply turns a set into one weighted decimal, and CombineScores merges two sets slot by
 * slot using PcolaSoqScore priority.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using static MELMELIA.ProjectClasses.PcolaSoq.PcolaSoqScore;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public sealed class PcolaScoreSet : IEquatable<PcolaScoreSet>, IEnumerable<PcolaSoqScore>
	{
		public static PcolaScoreSet MakeMelmeliaNonPolarSet(
			 PcolaSoqScore p,
			 PcolaSoqScore c,
			 PcolaSoqScore l)
		{
			// Orientation is Ignored and Aligned is None. Both have value 0, so neither adds
			// anything under Apply.
			return new PcolaScoreSet(p, c, Ignored, l, None);
		}
		public static PcolaScoreSet MakeMelmeliaPolarSet(
			  PcolaSoqScore p,
			  PcolaSoqScore c,
			  PcolaSoqScore o,
			  PcolaSoqScore l)
		{
			return new PcolaScoreSet(p, c, o, l, None);
		}


		/// <summary>
		/// All five slots are NotSet. It serialises as five '?' characters and applies to 0.
		/// </summary>
		public static PcolaScoreSet Empty { get; } = new PcolaScoreSet(NotSet);

		public PcolaSoqScore Present { get; }
		public PcolaSoqScore Correct { get; }
		public PcolaSoqScore Orientation { get; }
		public PcolaSoqScore Live { get; }
		public PcolaSoqScore Aligned { get; }

		public PcolaScoreSet(PcolaSoqScore score)
			: this(score, score, score, score, score)
		{
		}

		public PcolaScoreSet(
			  PcolaSoqScore p,
			  PcolaSoqScore c,
			  PcolaSoqScore o,
			  PcolaSoqScore l,
			  PcolaSoqScore a)
		{
			Present = p;
			Correct = c;
			Orientation = o;
			Live = l;
			Aligned = a;
		}

		/// <summary>
		/// Nothing is normalised, and the result reaches the weight total only when every slot is
		/// Full. Example: all Partial with Equal weights gives 0.5 × 0.2 × 5 = 0.5.
		/// </summary>
		public decimal Apply(PcolaWeightSet weight)
			=> Present.Value * weight.Present
				+ Correct.Value * weight.Correct
				+ Orientation.Value * weight.Orientation
				+ Live.Value * weight.Live
				+ Aligned.Value * weight.Aligned;

		public override string ToString()
			=> this.Select(c => (char)c).StringJoin(", ");
		/// <summary>
		/// Quoted, with no separators, for example "FPFxN". TryParse expects exactly five unquoted
		/// characters, so the quotes must be stripped before parsing back.
		/// </summary>
		public string BoardFileString
			=> $"\"{string.Concat(this.Select(c => (char)c))}\"";

		public override bool Equals(object obj)
			=> Equals(obj as PcolaScoreSet);
		/// <summary>
		/// == on PcolaSoqScore compares references. That holds because its private constructors
		/// leave only the static instances.
		/// </summary>
		public bool Equals(PcolaScoreSet other)
		{
			return other != null &&
				Present == other.Present &&
				Correct == other.Correct &&
				Orientation == other.Orientation &&
				Live == other.Live &&
				Aligned == other.Aligned;
		}
		public override int GetHashCode()
			=> HashCode.Combine(Present, Correct, Orientation, Live, Aligned);

		/// <summary>
		/// Returns false for null, for any length other than 5, or for any unknown character.
		/// Matching is case-sensitive, so 'f' fails and Ignored must be a lowercase 'x'.
		/// </summary>
		public static bool TryParse(string value, out PcolaScoreSet scoreSet)
		{
			if (value?.Length == 5
				&& PcolaSoqScore.TryParse(value[0], out PcolaSoqScore p)
				&& PcolaSoqScore.TryParse(value[1], out PcolaSoqScore c)
				&& PcolaSoqScore.TryParse(value[2], out PcolaSoqScore o)
				&& PcolaSoqScore.TryParse(value[3], out PcolaSoqScore l)
				&& PcolaSoqScore.TryParse(value[4], out PcolaSoqScore a))
			{
				scoreSet = new PcolaScoreSet(p, c, o, l, a);
				return true;
			}
			scoreSet = null;
			return false;
		}

		public PcolaScoreSet CombineWith(PcolaScoreSet other)
			=> CombineScores(this, other);
		/// <summary>
		/// Each slot keeps the higher priority, not the higher value. Full combined with Ignored
		/// gives Ignored, which is worth 0, and NotSet loses to everything.
		/// </summary>
		public static PcolaScoreSet CombineScores(PcolaScoreSet a, PcolaScoreSet b)
		{
			return new PcolaScoreSet(
					PcolaSoqScore.Max(a.Present, b.Present),
					PcolaSoqScore.Max(a.Correct, b.Correct),
					PcolaSoqScore.Max(a.Orientation, b.Orientation),
					PcolaSoqScore.Max(a.Live, b.Live),
					PcolaSoqScore.Max(a.Aligned, b.Aligned));
		}

		public IEnumerator<PcolaSoqScore> GetEnumerator()
		{
			yield return Present;
			yield return Correct;
			yield return Orientation;
			yield return Live;
			yield return Aligned;
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
