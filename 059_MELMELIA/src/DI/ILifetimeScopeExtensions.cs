using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core.Lifetime;
using MELMELIA.Common;

namespace MELMELIA.DI
{
  public static class ILifetimeScopeExtensions
  {
    /// <summary>
    /// Returns LifetimeScope.None when the tag is not a LifetimeScope, including string tags such
    /// as the empty one.
    /// </summary>
    public static LifetimeScope GetTag( this ILifetimeScope scope )
    {
      if ( scope.Tag is LifetimeScope tag )
      {
        return tag;
      }

      return LifetimeScope.None;
    }

    public static ILifetimeScope GetParent( this ILifetimeScope scope )
    {
      // Null for scope types other than Autofac's LifetimeScope, which ends the walk in
      // EnumerateScopes.
      return ( scope as Autofac.Core.Lifetime.LifetimeScope )?.ParentLifetimeScope;
    }

    /// <summary>
    /// Yields the scope itself first, then each parent up to the root.
    /// </summary>
    public static IEnumerable<ILifetimeScope> EnumerateScopes( this ILifetimeScope scope )
    {
      for ( var s = scope; s != null; s = s.GetParent() )
      {
        yield return s;
      }
    }

    /// <summary>
    /// Determine if the owning scope is a sub scope of the specified tag.
    /// </summary>
    /// <param name="scope">The scope to test.</param>
    /// <param name="tag">The tag to search for.</param>
    /// <returns>True if context is contained within a scope with the specified tag, otherwise false.</returns>
    public static bool IsContainedIn( this ILifetimeScope scope, object tag )
    {
      Guard.AgainstNull( tag, nameof( tag ) );

      // Tag.Equals is called on each scope tag, so a scope with a null tag would throw here.
      return scope.EnumerateScopes().Any( sc => sc.Tag.Equals( tag ) );
    }
  }
}
