using Autofac;
using MELMELIA.Common;

namespace MELMELIA.DI
{
  public static class IComponentContextExtensions
  {
    /// <summary>
    /// Determine if the owning scope is within a scope with the specified tag.
    /// </summary>
    /// <param name="context">The component context to test.</param>
    /// <param name="tag">The tag to search for.</param>
    /// <returns>True if context is contained within a scope with the specified tag, otherwise false.</returns>
    public static bool IsContainedInScope( this IComponentContext context, object tag )
    {
      // Throws for a null tag; the scope lookup itself never throws and reports false if no
      // lifetime scope resolves.
      Guard.AgainstNull( tag, nameof( tag ) );

      return context.TryResolve( out ILifetimeScope lifetimeScope )
        && lifetimeScope.IsContainedIn( tag );
    }
  }
}
