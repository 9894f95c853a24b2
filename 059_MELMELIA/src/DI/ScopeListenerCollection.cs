/*
 * Holds the work a scope manager runs when a scope opens: typed listeners, each given a service
 * freshly resolved from that scope, and scope collections. Resolve runs all listeners first, then
 * the collections in the order they were added. Reset only returns the collections to their
 * default values.
 */
using System;
using System.Collections.Generic;
using Autofac;

namespace MELMELIA.DI
{
  public class ScopeListenerCollection
  {
    readonly List<Action<ILifetimeScope>> m_listeners = new List<Action<ILifetimeScope>>();
    readonly List<ScopeCollection> m_scopeCollections = new List<ScopeCollection>();

    public void Add<T>( Action<T> listener ) 
    {
      // T is resolved again at every Resolve call, not when the listener is added.
      void OnScope( ILifetimeScope c ) => listener( c.Resolve<T>() );

      m_listeners.Add( OnScope );
    }

    public void Add( ScopeCollection collection )
    {
      m_scopeCollections.Add( collection );
    }

    public void Remove( ScopeCollection collection )
    {
      m_scopeCollections.Remove( collection );
    }

     public void Resolve( ILifetimeScope scope )
    {
      m_listeners       .ForEach( x => x    ( scope ) );
      m_scopeCollections.ForEach( c => c.Resolve( scope ) );
    }

    public void Reset()
    {
      m_scopeCollections.ForEach( c => c.ResetAll() );
    }
  }
}
