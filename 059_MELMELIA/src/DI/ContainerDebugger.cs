/*
 * Writes Autofac activity to Trace output, but only in DEBUG builds with the containerDebug switch
 * on. Starting at the root container, it hooks scope and resolve events on each scope and follows
 * every child scope as it begins. It writes an indented line when each instance lookup starts and
 * another when it ends, so nested resolutions print as a tree. All handlers share one
 * StringBuilder for the indent.
 */
using Autofac;
using Autofac.Core.Lifetime;
using Autofac.Core.Resolving;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using MELMELIA.Common;

namespace MELMELIA.DI
{
  internal class ContainerDebugger
  {
    static readonly BooleanSwitch m_debugSwitch = DiagnosticSwitches.Get( "containerDebug", "Switch container resolution debug on and off" );

    readonly IContainer          m_container;
    readonly StringBuilder       m_indent = new StringBuilder();

    public ContainerDebugger( IContainer container )
    {
      m_container = container;
    }

    /// <summary>
    /// Calls to this method are dropped at compile time unless DEBUG is defined; after that, the
    /// switch decides at run time.
    /// </summary>
    [Conditional("DEBUG")]
    public void Start()
    {
      if ( m_debugSwitch.Enabled )
      {
        NewScope( m_container );
      }
    }

    void NewScope( ILifetimeScope scope )
    {
      scope.ChildLifetimeScopeBeginning += container_ChildLifetimeScopeBeginning;
      scope.CurrentScopeEnding          += container_CurrentScopeEnding;
      scope.ResolveOperationBeginning   += container_ResolveOperationBeginning;
    }
   
    void container_ChildLifetimeScopeBeginning( object sender, LifetimeScopeBeginningEventArgs e )
    {
      WriteText( "New scope ({0})", e.LifetimeScope.Tag );
      // Hooking the new child as well means resolutions in nested scopes of any depth are traced.
      NewScope( e.LifetimeScope );
    }

    private void container_CurrentScopeEnding( object sender, LifetimeScopeEndingEventArgs e )
    {
      WriteText( "End scope ({0})", e.LifetimeScope.Tag );
      // Detaches from the ending scope, but its ChildLifetimeScopeBeginning handler stays
      // attached.
      e.LifetimeScope.CurrentScopeEnding -= container_CurrentScopeEnding;
      e.LifetimeScope.ResolveOperationBeginning -= container_ResolveOperationBeginning;
    }

    private void container_ResolveOperationBeginning( object sender, ResolveOperationBeginningEventArgs e )
    {
      e.ResolveOperation.InstanceLookupBeginning += container_InstanceLookupBeginning;
      // The lookup handler is attached for this resolve operation only and is removed when that
      // operation ends.
      e.ResolveOperation.CurrentOperationEnding += ( _, e2 ) => 
      { 
        e2.ResolveOperation.InstanceLookupBeginning -= container_InstanceLookupBeginning;
      };
    }

    void container_InstanceLookupBeginning( object sender, InstanceLookupBeginningEventArgs e )
    {
      var type = e.InstanceLookup.ComponentRegistration.Activator.LimitType;

      WriteText( "{0}Resolve: {1} ({2})", m_indent, GetTypeName(type), e.InstanceLookup.ActivationScope.Tag );

      // Adds two spaces per nesting level, and the ending handler removes them. For example, an
      // inner lookup prints at indent 2, its Done line prints at 2, and the outer Done line prints
      // at 0.
      m_indent.Append("  ");
      e.InstanceLookup.InstanceLookupEnding += ( _, e2 ) =>
      {
        m_indent.Length -= 2;
        WriteText( "{0}Done:    {1}", m_indent, GetTypeName(type) );
      };
    }

    private static string GetTypeName( Type type )
    {
      if ( type.IsGenericType )
      {
        // Cuts the arity suffix from the name, so Dictionary`2 becomes Dictionary<String, Int32>,
        // with each argument named recursively.
        var nameLength = type.Name.IndexOf('`');
        var genericArguments = type.GetGenericArguments();

        var genericText  = string.Join( ", ",  genericArguments.Select( p => GetTypeName(p) ).ToArray() );

        return string.Format( "{0}<{1}>",  type.Name.Remove( nameLength ), genericText );
      }
      else
      {
        return type.Name;
      }
    }

    void WriteText( string format, params object[] args )
    {
      Trace.WriteLine( string.Format( format, args ) );
    }
  }

  public static class ContainerExtensions
  {
    [Conditional("DEBUG")]
    public static void EnableDebug( this IContainer container )
    {
      var debugger = new ContainerDebugger( container );
      debugger.Start();
    }
  }
}
