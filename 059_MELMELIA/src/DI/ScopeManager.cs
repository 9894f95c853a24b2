/*
 * Base for objects that manage one tagged child lifetime scope of a given parent. Open closes any
 * current scope, then begins a new one with Tag and the subclass's ConfigureScope, then runs the
 * listener collection against it. Close disposes the scope, resets the collections to their
 * defaults and raises Closed. Listeners and collections added while a scope is open run against it
 * at once, and again on every later Open.
 */
using System;
using Autofac;
using MELMELIA.Common.Container;

namespace MELMELIA.DI
{ 
  public abstract class ScopeManager
    : IScopeManager
  {
    readonly protected ILifetimeScope    m_parentScope;    

    ILifetimeScope                       m_scope;

    protected readonly ScopeListenerCollection m_listeners = new ScopeListenerCollection();

    protected bool m_isDisposed;

    protected object Tag { get; set; }

    //--------------------------------------------------------------------- 
    #region Events

    public event EventHandler Closed;

    #endregion

    //--------------------------------------------------------------------- 
    #region Constructor

    public ScopeManager( ILifetimeScope parentScope )
    {
      m_parentScope = parentScope;     
      // The tag starts as an empty string; subclasses can change it before calling Open.
      Tag = "";
    }

    #endregion Constructor

    //--------------------------------------------------------------------- 
    public bool IsOpen
    {
      get
      {
        return m_scope != null;
      }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
      Dispose( true );
    }

    protected virtual void Dispose( bool disposing )
    {
      if ( disposing && !m_isDisposed )
      {
        Close();
      }

      // Set even when disposing is false, so a later Dispose(true) skips Close.
      m_isDisposed = true;
    }

    public virtual void Close()
    {
      if ( IsOpen )
      {
        m_scope.Dispose();
        m_scope = null;
        OnClosed();
      }
    }

    /// <inheritdoc/>
    public virtual void Open()
    {
      // Reopening disposes the previous scope first, so Closed fires before the new scope exists.
      Close();

      m_scope = m_parentScope.BeginLifetimeScope( Tag, ConfigureScope );

      m_listeners.Resolve( m_scope );
    }

    /// <inheritdoc/>
    public void AddOpenListener<T>( Action<T> listener )
    {
      m_listeners.Add<T>( listener );

      if ( IsOpen )
      {
        listener( m_scope.Resolve<T>() );
      }
    }

    /// <inheritdoc/>
    public void AddCollection( ScopeCollection collection )
    {
      m_listeners.Add( collection );
      
      if ( IsOpen )
      {
        Resolve( collection );
      }
    }

    /// <inheritdoc/>
    public void RemoveCollection( ScopeCollection collection )
    {
      m_listeners.Remove( collection );
    }

    protected void OnClosed()
    {
      m_listeners.Reset();

      Closed?.Invoke( this, EventArgs.Empty );
    }

    protected virtual void ConfigureScope( ContainerBuilder builder )
    {
    }

    protected void Resolve( ScopeCollection collection )
    {
      collection.Resolve( m_scope );
    }
  }
}
