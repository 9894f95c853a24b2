using System;
using MELMELIA.Common;

using Runner = MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Gets the name (where present), type and text of an argument used in a
    /// test function call.
    /// </summary>
    public class TestFunctionArgument : IEquatable<TestFunctionArgument>
    {
        /// <summary>
        /// Null when the argument is positional; Name then falls back to the "#&lt;index&gt;" form.
        /// </summary>
        private readonly string m_name;

        /// <summary>
        /// Raw 0-based index of this argument in the argument list.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Name of the argument.
        /// </summary>
        /// <remarks>
        /// When the argument has no name, the name of the form "#<index>" is
        /// returned for positional referencing. 
        /// </remarks>
        public string Name => m_name ?? $"#{Index}";

        public TestFunctionArgumentType Type { get; }

        public string Text { get; }

        /// <summary>
        /// Compilation state of this argument.
        /// </summary>
        public TestListCompilationState CompilationState { get; internal set; }

        /// <summary>
        /// Id of this argument within the ArgumentList.
        /// </summary>
        internal int Id { get; set; }

        public TestFunctionArgument(
            int index, string name, TestFunctionArgumentType type, string text)
        {
            Index = index.AgainstNegative(nameof(index));
            m_name = name;
            Type = type;
            // Throws through AgainstNull when text is null; a non-null text is kept as given.
            Text = text ?? text.AgainstNull(nameof(text));
            CompilationState = TestListCompilationState.Null;
        }

        public TestFunctionArgument(Runner.TestFunctionArgumentInfo info)
            : this(info.Index, null, info.Type, info.Text)
        {
        }

        /// <summary>
        /// Name and compilation state are ignored, so a named and an unnamed argument at the same
        /// index, type and text compare equal.
        /// </summary>
        public bool Equals(TestFunctionArgument other) =>
            other != null
            && Index == other.Index
            && Type == other.Type
            && Text == other.Text;

        public override bool Equals(object obj) => Equals(obj as TestFunctionArgument);

        /// <summary>
        /// Index is left out of the hash; equal arguments still hash alike because they share Type
        /// and Text.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Type, Text);

        public override string ToString() => Text;
    }
}
