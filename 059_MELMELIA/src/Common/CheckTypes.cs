using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common
{
	/// <summary>
	/// A collection of checks which can be checked or cleared as a whole
	/// </summary>
	public class CheckCollection : List<ICheck>
	{
		/// <summary>
		/// Run Check( ) for all of the checks in the collection
		/// </summary>
		/// <returns>true if all checks return true, false otherwise</returns>
		public bool CheckAll()
		{
			// ToList forces every check to run before All is evaluated, so one failure does not
			// stop the later checks from running.
			return this.Select( c => c.Check() ).ToList().All( x => x );
		}

		/// <summary>
		/// Clear the validity check for all checks in the collection 
		/// </summary>
		public void ClearAll()
		{
			ForEach( c => c.ClearCheck() );
		}
	}

	public class CheckWithStateCollection<T> : List<ICheckWithState<T>>
	{
		/// <summary>
		/// Guards against a check that calls back into CheckAll or ClearAll while a pass is
		/// running.
		/// </summary>
		bool m_runningCheck = false;

		/// <summary>
		/// Run Check( ) for all of the checks in the collection
		/// </summary>
		public void CheckAll( T state )
		{
			// Re-entrant calls return at once instead of recursing.
			if( m_runningCheck )
				return;

			try
			{
				m_runningCheck = true;
				foreach( var item in this )
				{
					item.Check( state );
				}
			}
			finally
			{
				m_runningCheck = false;
			}
		}

		/// <summary>
		/// Clear the validity check for all checks in the collection 
		/// </summary>
		public void ClearAll()
		{
			// Clearing is skipped while a check pass is running, so a check cannot clear its
			// siblings mid-pass.
			if( m_runningCheck )
				return;

			foreach( var item in this )
			{
				item.ClearCheck();
			}
		}
	}
}
