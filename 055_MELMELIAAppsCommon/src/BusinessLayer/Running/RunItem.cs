/*
 * Base for runnable items: the loop count is an explicit override or the subtype's default, and an
 * item is selected when it loops continuously or its count is non-zero.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	public abstract class RunItem
	{
		private uint? m_loops;

		protected abstract uint UnderlyingLoops { get; }

		public abstract string Name { get; }

		public uint Loops
		{
			get { return m_loops ?? UnderlyingLoops; }
			// Setting an explicit count turns continuous looping off.
			set
			{
				m_loops = value;
				LoopContinuously = false;
			}
		}

		public bool LoopsOverridden => m_loops != null;

		public bool LoopContinuously { get; set; }

		public bool IsSelectedToRun => LoopContinuously || Loops != 0;
		/// <summary>
		/// Looped means continuous or more than one pass, so a count of 1 is selected but not
		/// looped.
		/// </summary>
		public bool IsLooped => LoopContinuously || Loops > 1;

		public void ClearLoopsOverride()
		{
			m_loops = null;
		}

	}
}
