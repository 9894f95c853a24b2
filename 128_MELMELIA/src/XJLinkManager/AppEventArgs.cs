using System;

namespace MELMELIA.XJLinkManager
{
	/// <summary>
	/// Event which represents a process id
	/// </summary>
	internal class AppEventArgs : EventArgs
    {
		private uint m_id;

		public uint ProcessId 
		{
			get { return m_id; }
		}
		
		/// <summary>
		/// The process id is set only here and cannot change afterwards.
		/// </summary>
		public AppEventArgs(uint id) : base()
		{
			m_id = id;
		}
	}
}
