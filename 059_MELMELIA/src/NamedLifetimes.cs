namespace MELMELIA
{
    /// <summary>Lifetimes named after the scope whose work their components serve.</summary>
    public static class Lifetimes
    {
        /// <summary>One instance per scope of a live query session (the device and net selection its controls share).</summary>
        public const Lifetime LiveQuerySession = Lifetime.Scope;

        /// <summary>One instance per debug connection test scope (the test runner and what it owns).</summary>
        public const Lifetime DebugConnectionTestScope = Lifetime.Scope;

        /// <summary>One instance per project state; <see cref="TargetLifetimeScope"/> names which of its scopes.</summary>
        public const Lifetime ProjectStateScope = Lifetime.Scope;
    }

    /// <summary>The scope a <see cref="Lifetimes"/> component is made in.</summary>
    public static class TargetLifetimeScope
    {
        /// <summary>The root scope of the project state: the open project's scope.</summary>
        public const LifetimeScope RootScope = LifetimeScope.Project;
    }
}
