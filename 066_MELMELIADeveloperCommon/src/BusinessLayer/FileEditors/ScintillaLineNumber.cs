using System;
using ScintillaNet;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    /// <summary>
    /// Helper class for representing a line number. This is for avoiding ambiguity
    /// over whether a line number is supposed to be 'the Nth line in the file (counting
    /// from 0)', or 'the Xth line in the file according to Visual Studio', whose number
    /// starts at 1.
    /// </summary>
    public struct ScintillaLineNumber : IEquatable<ScintillaLineNumber>
    {
        /// <summary>
        /// A line number that doesn't correspond to any line in any file.
        /// </summary>
        public static ScintillaLineNumber Invalid { get; } = new ScintillaLineNumber(-1);

        /// <summary>
        /// Counts from zero, so the first line is 0. The value -1 means Invalid.
        /// </summary>
        public int Value { get; }

        public ScintillaLineNumber(int value)
        {
            Value = value;
        }

        public ScintillaLineNumber(Line line)
        {
            Value = line.Number;
        }

        public static bool operator ==(ScintillaLineNumber lhs, ScintillaLineNumber rhs)
            => lhs.Value == rhs.Value;
        public static bool operator !=(ScintillaLineNumber lhs, ScintillaLineNumber rhs)
            => lhs.Value != rhs.Value;

        public bool Equals(ScintillaLineNumber other) => this == other;
        public override bool Equals(object obj) => obj is ScintillaLineNumber o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        /// <summary>
        /// Any value of -1 prints "Invalid", however it was built. default(ScintillaLineNumber)
        /// holds 0, which is the first line and is not Invalid.
        /// </summary>
        public override string ToString() => this == Invalid ? "Invalid" : Value.ToString();
    }
}
