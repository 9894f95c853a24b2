/*
 * Defines the fixed set of score levels. Each level has a display name, a decimal value, a
 * one-character code and a combine priority. Private constructors mean only these static instances
 * exist, so references can be compared directly. Characters convert to and from levels through
 * TryParse and the implicit operators.
 */
using System;

namespace MELMELIA.ProjectClasses.PcolaSoq
{
	public sealed class PcolaSoqScore
	{
		public static PcolaSoqScore None { get; } = new PcolaSoqScore("None", 0.0m, 'N', 1);
		public static PcolaSoqScore Partial { get; } = new PcolaSoqScore("Partial", 0.5m, 'P', 2);
		public static PcolaSoqScore Full { get; } = new PcolaSoqScore("Full", 1.0m, 'F', 3);
		public static PcolaSoqScore Ignored { get; } = new PcolaSoqScore("Ignored", 0.0m, 'x', 4);
		public static PcolaSoqScore NotSet { get; } = new PcolaSoqScore("Not set", 0.0m, '?', 0);

		/// <summary>
		/// Listed in ascending combine priority, from 0 for NotSet to 4 for Ignored.
		/// </summary>
		public static PcolaSoqScore[] AllOptions = new[] { NotSet, None, Partial, Full, Ignored };
		
		public string Name { get; }
		public decimal Value { get; }
		public char SerializeValue { get; }

		private readonly int m_combinePriority;

		private PcolaSoqScore()
		{ }
		private PcolaSoqScore(string name, decimal value, char serializeAs, int priority)
		{
			Name = name;
			Value = value;
			SerializeValue = serializeAs;
			m_combinePriority = priority;
		}

		/// <summary>
		/// Hashes by the character code, which is unique per level.
		/// </summary>
		public override int GetHashCode()
			=> SerializeValue.GetHashCode();
		public override string ToString()
			=> Name;

		/// <summary>
		/// An unknown character such as 'f' throws InvalidCastException during assignment. TryParse
		/// is the non-throwing form.
		/// </summary>
		public static implicit operator PcolaSoqScore(char c)
		{
			if (TryParse(c, out PcolaSoqScore score))
				return score;
			else
				throw new InvalidCastException($"Cannot convert '{c}' to {nameof(PcolaSoqScore)}");
		}
		public static bool TryParse(char c, out PcolaSoqScore score)
		{
			switch (c)
			{
				case 'N':
					score = None;
					return true;
				case 'P':
					score = Partial;
					return true;
				case 'F':
					score = Full;
					return true;
				case 'x':
					score = Ignored;
					return true;
				case '?':
					score = NotSet;
					return true;
			}
			score = null;
			return false;
		}
		public static implicit operator char(PcolaSoqScore p)
			=> p.SerializeValue;

		public PcolaSoqScore CombineWith(PcolaSoqScore other)
			=> Max(this, other);
		/// <summary>
		/// When priorities are equal the result is a. Ignored outranks Full although its value is
		/// 0.
		/// </summary>
		public static PcolaSoqScore Max(PcolaSoqScore a, PcolaSoqScore b)
			=> a.m_combinePriority < b.m_combinePriority ? b : a;
	}
}
