/*
 * Shows the wait cursor on each registered control while any Wait scope is open. Each manager adds
 * itself to a static list through a weak reference. Wait raises every live manager's depth, the
 * returned disposable lowers it, and Dispose takes the manager off the list, pruning dead
 * references on the way.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls;

/// <summary>
/// Manages swapping cursors in a thread-safe way.
/// </summary>
public sealed class CursorManager : IDisposable
{
	private readonly Control m_control;
	private int m_depth = 0;
	private bool m_isDisposed;


	public CursorManager( Control control )
	{
		m_control = control;

		Collection.Add( this );
	}

	private void OnShowCursor()
	{
		// Only the step from 0 to 1 changes the cursor. With two nested Wait scopes, depth goes 1,
		// 2, then back to 1 and 0, and the default cursor returns only at 0.
		if( m_depth++ == 0 )
		{
			m_control.Cursor = Cursors.WaitCursor;
		}
	}

	private void OnHideCursor()
	{
		// A hide at depth 0, as for a manager created after a Wait began, is ignored so that depth
		// never goes negative.
		if( m_depth == 0 )
		{
			return;
		}

		if( --m_depth <= 0 )
		{
			m_control.Cursor = Cursors.Default;
		}
	}

	public void Dispose()
	{
		if( !m_isDisposed )
		{
			Collection.Remove( this );
			m_isDisposed = true;
		}
	}

	/// <summary>
	/// Dispose of the returned object when the process being waited on is finished
	/// <para>
	/// e.g.
	/// <code>
	/// using ( CursorManager.Wait() )
	/// { DoLongProcess(); }</code> </para>
	/// </summary>
	/// <returns></returns>
	public static IDisposable Wait()
	{
		Collection.FireShowCursor();
		return new ActionDisposable( () => Collection.FireHideCursor() );
	}

	private static class Collection
	{
		private delegate bool InstanceCallback( CursorManager instance );
		private static readonly List<WeakReference<CursorManager>> m_instances = new();

		public static void Add( CursorManager instance )
		{
			lock( m_instances )
			{
				// Clean up any dead references while we're here
				EnumerateAndPruneInstances();
				m_instances.Add( new WeakReference<CursorManager>( instance ) );
			}
		}

		public static void Remove( CursorManager instance )
		{
			EnumerateAndPruneInstances( i => i != instance );
		}

		public static void FireShowCursor()
		{
			EnumerateAndPruneInstances( i => {
				i.OnShowCursor();
				return true;
			} );
		}

		public static void FireHideCursor()
		{
			EnumerateAndPruneInstances( i => {
				i.OnHideCursor();
				return true;
			} );
		}

		private static void EnumerateAndPruneInstances( InstanceCallback? callback = null )
		{
			callback ??= _ => true;
			lock( m_instances )
			{
				// Walks backwards so RemoveAt does not shift entries still to be visited. A
				// callback returning false removes that entry, which is how Remove drops a single
				// instance.
				for( int i = m_instances.Count - 1; i >= 0; --i )
				{
					if( m_instances[ i ].TryGetTarget( out var r ) )
					{
						if( !callback( r ) )
						{
							m_instances.RemoveAt( i );
						}
					}
					else
					{
						m_instances.RemoveAt( i );
					}
				}
			}
		}
	}
}
