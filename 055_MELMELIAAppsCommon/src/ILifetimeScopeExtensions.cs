using System;
using Autofac;
using MELMELIA.AppsCommon.Screens;
using MELMELIA.Controls.Screens;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Extension methods for ILifetimeScope
    /// </summary>
    public static class ILifetimeScopeExtensions
    {
        /// <summary>
        /// Begins a lifetime scope which will provide a <see cref="SeparableScreenStyle"/> of the given <paramref name="style"/>
        /// </summary>
        public static ILifetimeScope BeginScreenScope(
            this ILifetimeScope scope, 
            SeparableScreenStyle style)
        {
            // Only Docked and Separated are accepted; any other value throws before a scope is
            // created.
            switch (style)
            {
                case SeparableScreenStyle.Docked:
                case SeparableScreenStyle.Separated:
                    break;
                default:
                    throw new ArgumentException($"Invalid style: {style}");
            }

            // The scope is tagged as a screen scope and resolves the given style for anything
            // built inside it.
            return scope.BeginLifetimeScope(
                LifetimeScope.Screen,
                builder => builder.Register(c => style));
        }
    }
}
