using MELMELIA.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Represents a single named item which is to be set in a particular test mode.
	/// It may be a net, or a pin, or something else.
	/// </summary>
	public abstract class FunctionalTestMember : IErrorAndWarningObservable
	{
		public abstract MELMELIA.Errors.Error Resolve(Project project, NCBoard board);
		public abstract void Detach();

		public abstract string Title { get; }
		public abstract string DisplayName { get; }
		public abstract string MemberBoard { get; }

		public abstract string OutputFormat(Board b);
		/// <summary>
		/// Report that a board has been renamed.
		/// If the name given is associated with this <see cref="FunctionalTestMember"/>, then ensure that this <see cref="FunctionalTestMember"/> correctly refers to the renamed board.
		/// </summary>
		public abstract void RenameBoard(string oldBoardName, string newBoardName);

		public abstract FunctionalTestMember Clone();

		public bool Resolved { get { return m_resolved; } }
		protected bool m_resolved = false;

		public ErrorCheck CheckResolved { get { return m_checkResolved; } }
		protected SimpleErrorCheck m_checkResolved = new SimpleErrorCheck();

		/// <summary>
		/// Only resolve errors are observed, through CheckResolved.
		/// </summary>
		public bool Attach(IErrorAndWarningObserver observer)
		{
			return m_checkResolved.Attach(observer);
		}
	}
}
