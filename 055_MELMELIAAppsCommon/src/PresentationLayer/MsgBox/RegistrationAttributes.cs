using System;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
    /// <summary>The lifetimes and scopes the message box types are registered with (see AppsCommonModule).</summary>
    internal static class IoC
    {
        public enum Lifetime
        {
            PerLifetimeScope,
        }

        public enum LifetimeScope
        {
            MessageBox,
        }
    }

    /// <summary>A type resolved as an owned instance: each resolve makes one, disposed with its owner.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class RegisterOwnedTypeAsAttribute : Attribute
    {
        public IoC.Lifetime Lifetime { get; set; }
        public IoC.LifetimeScope MinimumLifetimeScope { get; set; }
    }

    /// <summary>A type of which one instance serves all message boxes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class RegisterSingletonTypeAsAttribute : Attribute
    {
        public IoC.LifetimeScope MinimumLifetimeScope { get; set; }
    }
}
