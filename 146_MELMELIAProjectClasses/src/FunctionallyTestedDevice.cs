/*
 * Wraps a device reference as a functional-test member. It resolves and detaches the reference at
 * most once per state change and writes the device's output name with ".ALL" appended. A board
 * rename is passed on only when the device's board matches.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
	public class FunctionallyTestedDevice : FunctionalTestMember
	{
		public DeviceRef Device { get; }

		public NCComponent NCComponent { get { return Device.NCComponent; } }

		public override string Title { get { return "Device:"; } }
		public override string DisplayName { get { return Device.DisplayName; } }
		public override string MemberBoard { get { return Device.BoardName; } }

		public FunctionallyTestedDevice(DeviceRef device)
		{
			Device = device;
		}

		/// <summary>
		/// Returns null without work when already resolved. Otherwise it resolves the device in the
		/// given board's context and records success as a null error.
		/// </summary>
		public override MELMELIA.Errors.Error Resolve(Project project, NCBoard contextBoard)
		{
			if (m_resolved)
				return null;

			MELMELIA.Errors.Error result = Device.Resolve(project, contextBoard);
			m_resolved = result == null;
			return result;
		}

		public override void Detach()
		{
			if (m_resolved)
			{
				Device.Detach();

				m_resolved = false;
			}
		}

		public override string OutputFormat(Board b)
		{
			// For example, if the device writes itself as "U1" the member writes "U1.ALL".
			return Device.OutputFormat(b) + ".ALL";
		}

		public override void RenameBoard(string oldBoardName, string newBoardName)
		{
			if (Device.BoardName == oldBoardName)
				Device.RenameBoard(newBoardName);
		}

		public override string ToString()
		{
			return Device.ToString();
		}

		/// <summary>
		/// The clone shares the same DeviceRef and takes its resolved flag from that reference
		/// rather than from this member.
		/// </summary>
		public override FunctionalTestMember Clone()
		{
			return new FunctionallyTestedDevice(Device) { m_resolved = Device.Resolved };
		}

		public bool DeepEquals(FunctionallyTestedDevice other)
		{
			if (other == null)
				return false;
			return Device.Equals(other.Device);
		}
	}
}
