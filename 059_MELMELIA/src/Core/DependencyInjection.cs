using System;

namespace MELMELIA
{
    /// <summary>How long a component made by the DI container lives (see <see cref="LifetimeAttribute"/>).</summary>
    public enum Lifetime
    {
        /// <summary>One instance for the whole container.</summary>
        SingleInstance,
        /// <summary>One instance per lifetime scope, optionally per tagged scope.</summary>
        Scope,
        /// <summary>A new instance for every dependency.</summary>
        InstancePerDependency,

        // Names other parts use for the values above
        Singleton = SingleInstance,
        Shared = SingleInstance,
        Instance = Scope,
        PerLifetimeScope = Scope,
        InstancePerLifetimeScope = Scope,
        Dynamic = InstancePerDependency,
        Standalone = InstancePerDependency,
        Transient = InstancePerDependency,
        LifetimeScope = Scope,
        PerDependency = InstancePerDependency,
    }

    /// <summary>Tags of the nested lifetime scopes of the applications.</summary>
    public enum LifetimeScope
    {
        None,
        Application,
        MainForm,
        RunnerUser,
        Project,
        Screen,
        Plugin,
        Form,
        Explicit,
    }
}

namespace MELMELIA.DI
{
    /// <summary>Marks a property that the autowirer fills from the container.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class AutowireAttribute : Attribute
    {
    }
}
