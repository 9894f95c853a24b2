using System;
using System.Collections;
using System.Collections.Generic;
using Autofac;
using MELMELIA.Collections;

namespace MELMELIA.DI
{
  /// <summary>
  /// Holds per-type create and destroy callbacks. Each type may be added once; Add throws on a
  /// duplicate type. Enumeration yields the registered types.
  /// </summary>
  public class ScopeCollection
    : IEnumerable<Type>
  {
    private readonly Dictionary<Type,Registration> m_registrations = new Dictionary<Type,Registration>();

    /// <summary>
    /// Adds an item to the collection, to be instantiated in every new dependency injection scope.
    /// 
    /// This is useful where dependency injection is not used in a controlled way, for example, 
    /// Windows forms and winforms controls, since they can be created in either constructors or
    /// InitializeComponents, where Autowirer is not used.
    /// 
    /// When a new scope is setup all the listed item types are created and *immediately* destroyed.
    /// </summary>
    /// <typeparam name="T">The type of item to add.</typeparam>
    /// <param name="onCreate">The function that instantiates the item.</param>
    /// <param name="defaultValue">Optional default value for child objects.</param>
    public void Add<T>( Action<T> onCreate, T defaultValue = default )
    {
      Add( onCreate, x => {}, defaultValue );
    }

    /// <summary>
    /// Adds an item to the collection, to be instantiated in every new dependency injection scope,
    /// and destroyed when finished.
    /// 
    /// This is useful where dependency injection is not used in a controlled way, for example, 
    /// Windows forms and winforms controls, since they can be created in either constructors or
    /// InitializeComponents, where Autowirer is not used.
    /// 
    /// When a new scope is setup all the listed item types are created and when destroyed
    /// the destroy delegate is called. However, the scope owner is responsible for
    /// making calls into <see cref="ScopeListenerCollection.Resolve(ILifetimeScope)"/>
    /// at a suitable point.
    /// </summary>
    /// <typeparam name="T">The type of item to add.</typeparam>
    /// <param name="onCreate">The function that instantiates the item.</param>
    /// <param name="onDestroy">The function that is called to dispose of the item.</param>
    /// <param name="defaultValue">Optional default value for child objects.</param>
    public void Add<T>( Action<T> onCreate, Action<T> onDestroy, T defaultValue = default )
    {  
      // Callbacks are wrapped to take object so registrations of different types share one
      // dictionary.
      var registration = new Registration( onCreate:  obj => onCreate((T)obj),
                                           onDestroy: obj => onDestroy((T)obj),
                                           defaultValue );
  
      m_registrations.Add( typeof(T), registration );
    }

    class Registration
    {
      /// <summary>
      /// Function object to instantiate the object at <see cref="ScopeListenerCollection.Resolve(ILifetimeScope)"/>
      /// time.
      /// </summary>
      public readonly Action<object> OnCreate;

      /// <summary>
      /// Function object to clean up the object when finished and replaced
      /// or <see cref="ScopeListenerCollection.Reset"/> is called.
      /// </summary>
      public readonly Action<object> OnDestroy;

      /// <summary>
      /// Default value of component. This will be wrired into all child components.
      /// </summary>
      public readonly object DefaultValue;

      /// <summary>
      /// Current value of component.
      /// </summary>
      public object CurrentValue;

      public Registration( Action<object> onCreate, Action<object> onDestroy, object defaultValue ) 
      {
        OnCreate     = onCreate;
        OnDestroy    = onDestroy;
        DefaultValue = defaultValue;

        // A non-null default is made current at once, so its create callback runs during Add.
        if ( defaultValue != null ) 
        {
          Set( defaultValue );
        }
      }

      /// <summary>
      /// Destroys the old value before creating the new one. A null item leaves the collection
      /// empty with no create call.
      /// </summary>
      public void Set( object item )
      {
        // Destroy previous object (for OnClosed).
        if ( CurrentValue != null )
        {
          OnDestroy( CurrentValue );
        }

        // Creaty new object for new sub scope.
        CurrentValue = item;
        if ( CurrentValue != null )
        {
          OnCreate( item );     
        }
      }
    }

    /// <summary>
    /// Each type must be registered in the scope; Resolve throws otherwise and stops, leaving later
    /// types unchanged.
    /// </summary>
    internal void Resolve( ILifetimeScope scope ) 
    {
      foreach( var (type, registration) in m_registrations )
      {
        registration.Set( scope.Resolve( type ) );
      }
    }

    /// <summary>
    /// Returns every entry to its default, running destroy and then create for the default when
    /// non-null.
    /// </summary>
    public void ResetAll()
    {
      foreach( var registration in m_registrations.Values )
      {
        registration.Set( registration.DefaultValue );
      }
    }

    IEnumerator<Type> IEnumerable<Type>.GetEnumerator()
    {
      return m_registrations.Keys.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_registrations.Keys.GetEnumerator();
    }
  }
}
