/*
 * Disposing the returned component also disposes its Owned wrapper, and with it the lifetime scope
 * that owns it.
 */
using Autofac.Features.OwnedInstances;
using Autofac.Util;

namespace MELMELIA.DI
{
  public static class FactoryExtensions
  {
    public static T Unwrap<T>( this Owned<T> scope ) 
      where T : System.ComponentModel.IComponent
    {
      scope.Value.Disposed += ( _, e ) => scope.Dispose();
      return scope.Value;
    }
  }
}
