using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// A container for multiple warnings that reports them all to observers.
	/// </summary>
	/// <remarks>Warnings can share the same text.</remarks>
	public class MultipleWarningContainer
	{
		/// <summary>
		/// Add a warning.
		/// </summary>
		/// <param name="warning">Warning to add.</param>
		public void Add( Warning warning )
		{
			Guard.AgainstNull( warning, nameof( warning ) );
			// Duplicates are kept; each Add notifies observers again.
			m_warnings.Add( warning );
			m_observers.AddWarning( warning );
		}

		/// <summary>
		/// Add a range of warnings.
		/// </summary>
		/// <param name="warnings">Warnings to add.</param>
		public void AddRange( IEnumerable<Warning> warnings )
		{
			foreach( var item in warnings )
			{
				Add( item );
			}
		}

		/// <summary>
		/// Clear the warnings, including notifying observers.
		/// </summary>
		public void Clear()
		{
			// Removal notices go newest first, the reverse of the order added.
			for( var i = m_warnings.Count - 1; i >= 0; --i )
			{
				m_observers.RemoveWarning( m_warnings[ i ] );
			}

			m_warnings.Clear();
		}

		/// <summary>
		/// Attach an observer. All existing warnings will be sent to it immediately.
		/// </summary>
		public bool Attach( IErrorAndWarningObserver observer )
		{
			if( !m_observers.Add( observer ) )
			{
				return false;
			}

			// A new observer is sent every stored warning; an observer already attached gets
			// nothing more.
			foreach( var item in m_warnings )
			{
				observer.AddWarning( item );
			}

			return true;
		}

		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
		private readonly List<Warning> m_warnings = new List<Warning>();
	}
}
