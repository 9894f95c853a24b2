/*
 * Wraps a net reference as a functional-test member. It resolves the net against the project's
 * circuit, tracks whether that worked and passes board renames on only when the net's board
 * matches.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    public class FunctionallyTestedNet : FunctionalTestMember
    {
        public NetRef Net { get; }

		public override string Title { get { return "Net:"; } }
		public override string DisplayName { get { return Net.DisplayName; } }
		public override string MemberBoard { get { return Net.Board; } }

		public FunctionallyTestedNet(NetRef net)
		{
			Net = net;
		}

		/// <summary>
		/// Already-resolved members return null at once. Otherwise the net resolves against
		/// project.NCCircuit within the board, and a null error marks success.
		/// </summary>
		public override MELMELIA.Errors.Error Resolve(Project project, NCBoard board)
		{
			if (m_resolved)
				return null;

			MELMELIA.Errors.Error result = Net.Resolve(project.NCCircuit, board);
			m_resolved = result == null;
			return result;
		}

		public override void Detach()
		{
			if (m_resolved)
			{
				Net.Detach();
				m_resolved = false;
			}
		}

		/// <summary>
		/// The board argument is unused, and the net name is written without its board prefix.
		/// </summary>
		public override string OutputFormat(Board b)
		{
			return Net.WriteName(includeBoardName: false);
		}

		public override void RenameBoard(string oldBoardName, string newBoardName)
		{
			if (Net.Board == oldBoardName)
				Net.RenameBoard(newBoardName);
		}

		public override string ToString()
		{
			return Net.ToString();
		}

		/// <summary>
		/// Shares the same NetRef; the clone counts as resolved only if that reference reports
		/// itself resolved.
		/// </summary>
		public override FunctionalTestMember Clone()
		{
			return new FunctionallyTestedNet(Net) { m_resolved = Net.Resolved };
		}

		public bool DeepEquals(FunctionallyTestedNet other)
		{
			if (other == null)
				return false;
			return Net.Equals(other.Net);
		}
	}
}
