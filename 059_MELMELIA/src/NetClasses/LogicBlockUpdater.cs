using System;

namespace MELMELIA.NetClasses
{
	/// <summary>
	///     An IDisposable wrapper around the logic disabling logic on an NCCircuit.
	/// </summary>
	/// <remarks>This class suppresses the logic blocks updates until it is disposed.</remarks>
	public class LogicBlockUpdater : IDisposable
	{

		/// <summary>
		///     Initialise a new LogicBlockUpdater instance.
		/// </summary>
		/// <param name="cct">The circuit to monitor.</param>
		/// <remarks>The UpdateLogic property of the circuit is set to false when this constructor is called.</remarks>
		public LogicBlockUpdater(NCCircuit cct)
		{
			m_cct = cct;
			// The previous value is kept so that only an updater which found updates enabled turns
			// them back on; an inner updater sees false and leaves them off.
			m_initialValue = cct.UpdateLogic;
			cct.UpdateLogic = false;
		}


		#region IDisposable


		/// <summary>
		///     Finaliser for this class.
		/// </summary>
		~LogicBlockUpdater()
		{
			Dispose(false);
		}


		/// <summary>
		///     Dispose the instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		///     Implementation of IDispose.
		/// </summary>
		/// <param name="disposing">true if being disoposed explicitly.</param>
		protected virtual void Dispose(bool disposing)
		{
			try {
				// The finaliser passes false, so the circuit is restored only on an explicit
				// Dispose; an undisposed instance leaves UpdateLogic off.
				if (!m_isDisposed && disposing) {
					if (m_initialValue) {
						m_cct.UpdateLogic = true;
						m_cct.UpdateLogicBlocks();
					}
				}
			}
			finally {
				m_isDisposed = true;
			}
		}
		#endregion

		#region member vars

		private NCCircuit m_cct;
		private bool m_initialValue;
		private bool m_isDisposed;
		#endregion
	}
}
