using System;
using MELMELIA.Common;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Represents a runner condition. Instances should be treated as immutable.
    /// </summary>
    public class RunnerCondition : IEquatable<RunnerCondition>
    {
        /// <summary>
        /// A shared empty-named instance that the public constructors cannot produce, because they
        /// reject an empty name.
        /// </summary>
        public static readonly RunnerCondition None = new RunnerCondition();

        private readonly string m_name;
        private readonly string m_text;
        private readonly bool m_isCollapsed;

        /// <summary>
        /// The name of the condition
        /// </summary>
        public string Name => m_name;
        /// <summary>
        /// The code of the condition
        /// </summary>
        public string Text => m_text;
        /// <summary>
        /// Is the condition collapsed in the UI
        /// </summary>
        public bool IsCollapsed => m_isCollapsed;
        /// <summary>
        /// Can be set by clients to communicate the compilation state of a test list to interested parties.
        /// </summary>
        public TestListCompilationState CompilationState { get; internal set; }

        /// <summary>
        /// Sets defaults, including the compilation state, before the public constructors chained
        /// to it overwrite name, text and collapsed state.
        /// </summary>
        private RunnerCondition()
        {
            m_name = "";
            m_text = "";
            m_isCollapsed = false;
            // CompilationState is not part of equality, and Modify returns the same instance when
            // nothing changes, so the state carries over in that case only.
            CompilationState = TestListCompilationState.Null;
        }

        public RunnerCondition(string name, string text = "", bool isCollapsed = false) : this()
        {
            // A name is required because it alone decides equality and the hash code.
            m_name = Guard.AgainstNullOrEmptyString(name, nameof(name));
            // Text may be empty but not null, so Modify can use null to mean "keep the current
            // value".
            m_text = Guard.AgainstNull(text, nameof(text));
            m_isCollapsed = isCollapsed;
        }

        public RunnerCondition(ConditionInfo info) : this(info.Name, info.Text, info.IsCollapsed)
        {
        }

        /// <summary>
        /// Null arguments keep the current values. Passing an empty name fails in the constructor,
        /// so the name cannot be cleared this way.
        /// </summary>
        public RunnerCondition Modify(string name = null, string text = null, bool? isCollapsed = null)
        {
            name = name ?? Name;
            text = text ?? Text;
            // If nothing changes, the same object is returned, so callers can use reference
            // comparison to spot an unchanged condition.
            if (
                name == Name &&
                text == Text &&
                (isCollapsed ?? IsCollapsed) == IsCollapsed)
            {
                return this;
            }
            return new RunnerCondition(name, text, isCollapsed ?? IsCollapsed);
        }

        public bool Equals(RunnerCondition other)
        {
            if (other == null)
                return false;

            // Only Name is compared, so two conditions with different text or collapsed state are
            // equal. A set keyed on them keeps only one entry per name.
            return this.Name == other.Name;
        }

        public override bool Equals(object obj) => Equals(obj as RunnerCondition);

        /// <summary>
        /// This hash follows Equals by using Name alone.
        /// </summary>
        public override int GetHashCode() => this.Name.GetHashCode();

        public override string ToString() => this.Name;
    }
}
