/*
 * Parses a condition string once, when it is constructed, into an optional leading "!" and a name,
 * and every property reads that stored match. Equality and hashing use only the original untrimmed
 * text, so " A" and "A" give the same Name but are not equal.
 */
namespace MELMELIA.ProjectClasses.Config
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Class representing a netlist assistant config condition
    /// </summary>
    public class Condition : IEquatable<Condition>
    {
        /// <summary>
        /// The whole trimmed string must match, so "! Foo" gives Inverted true and Name "Foo",
        /// while "1a" and "A B" are invalid.
        /// </summary>
        private static readonly Regex m_regex = new Regex(@"^(!?)\s*([\p{L}_][\p{L}\p{N}_]*)$");
        private readonly Match m_match;
        public readonly string Text;

        public bool IsValid => m_match.Success;
        public bool Inverted => m_match.Groups[1].Value == "!";
        public string Name => m_match.Groups[2].Value;
        public bool ContainsError { get; internal set; }
        public bool IsSimple => IsValid && string.IsNullOrEmpty(m_match.Groups[1].Value);

        public Condition(string text)
        {
            this.Text = text;
            // Only the matching uses trimmed text, and Text keeps any spaces. A null text throws
            // here.
            this.m_match = m_regex.Match(text.Trim());
        }

        public override string ToString()
        {
            return this.Text;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Condition);
        }

        public bool Equals(Condition other)
        {
            return other != null
                && this.Text == other.Text;
        }

        public override int GetHashCode()
        {
            return this.Text.GetHashCode();
        }

        /// <summary>
        /// "" fails the pattern, so Empty has IsValid false.
        /// </summary>
        public static readonly Condition Empty = new Condition("");
    }
}
