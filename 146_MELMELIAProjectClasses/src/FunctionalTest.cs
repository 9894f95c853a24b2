/*
 * A named functional test is a list of members (nets, pins or devices) that resolve together
 * against a project and board. Resolve walks every member, turning each failure into an error
 * tagged with the test's name, and caches success until members are added or Detach is called.
 * Observers attached to the test are passed on to current members and recorded so members added
 * later get them too. Equality is by name plus an order-insensitive match of members; hashing and
 * ordering use only the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
	public class FunctionalTest : IHasKey, IComparable, IDeepEquatable<FunctionalTest>, IErrorAndWarningObservable
	{
		public FunctionalTest(string name, List<FunctionalTestMember> members)
		{
			Name = name;
			// A null list becomes empty, so the other methods never need to check m_members for
			// null.
			m_members = members ?? new List<FunctionalTestMember>();
		}

		public FunctionalTest(string name, params FunctionalTestMember[] members)
			: this(name, members.ToList()) { }

		public FunctionalTest(string name)
			: this(name, new List<FunctionalTestMember>()) { }

		public string Name { get; }
		public IEnumerable<FunctionalTestMember> Members { get { return m_members; } }

		/// <summary>
		/// Indicates whether or not this <see cref="FunctionalTest"/> has been successfully, or unsuccessfully, resolved.
		/// </summary>
		public bool Resolved { get; private set; }
		public string Key { get { return Name; } }

		/// <summary>
		/// Clearing Resolved makes the next Resolve walk the list again. Members that already
		/// resolved return no error straight away, so only the new ones do real work.
		/// </summary>
		public void AddMembers(IEnumerable<FunctionalTestMember> newMembers)
		{
			m_members.AddRange(newMembers);
			Resolved = false;

			// New members get every observer registered so far, so their resolve errors reach the
			// same listeners as the existing members.
			foreach(var member in newMembers)
				m_observers.AttachAllTo(member);
		}

		public bool ContainsMember(FunctionalTestMember member)
		{
			return m_members.Contains(member);
		}

		public void ClearMembers()
		{
			m_members.Clear();
		}

		/// <summary>
		/// Resolved is set first and cleared by any failing member. The loop does not stop early,
		/// so each member gets its own error or has a stale one cleared. Once resolved, later calls
		/// return true without touching the members.
		/// </summary>
		public bool Resolve(Project project, NCBoard board)
		{
			if (!Resolved)
			{
				Resolved = true;
				foreach (FunctionalTestMember member in m_members)
				{
					Error result = member.Resolve(project, board);
					if (result != null)
					{
						Resolved = false;
						// The message is prefixed with the test name and tagged for the functional
						// test screen.
						member.CheckResolved.Error = new Error($"Functional test \"{Name}\": {result.Message}") { Screens = new[] { ScreenId.FunctionalTest } };
					}
					else
						member.CheckResolved.Error = null;
				}
			}

			return Resolved;
		}

		/// <summary>
		/// Errors are cleared here as well, so a detached test shows no stale resolve errors.
		/// </summary>
		public void Detach()
		{
			Resolved = false;
			foreach (FunctionalTestMember member in m_members)
			{
				member.CheckResolved.Error = null;
				member.Detach();
			}
		}

		public void RenameBoard(string oldBoardName, string newBoardName)
		{
			foreach(var member in Members)
				member.RenameBoard(oldBoardName, newBoardName);
		}

		public bool DeepEquals(FunctionalTest other)
		{
			if (this == null && other == null)
				return true;
			if (this == null || other == null)
				return false;
			if (this.Name != other.Name)
				return false;
			// The member counts must be equal, but order is ignored: each member of this test only
			// needs an equal member of the same kind somewhere in the other.
			if (m_members.Count != other.m_members.Count)
				return false;
			for (int i = 0; i != m_members.Count; i++)
			{
				bool found = false;
				for (int j = 0; j != other.m_members.Count; j++)
				{
					{ 
						if (m_members[i] is FunctionallyTestedNet r)
						{
							if ((other.m_members[j] is FunctionallyTestedNet p) && r.DeepEquals(p))
								found = true;
						}
					}
					{
						if (m_members[i] is FunctionallyTestedPin f)
						{
							if ((other.m_members[j] is FunctionallyTestedPin p) && f.DeepEquals(p))
								found = true;
						}
					}
					{
						if (m_members[i] is FunctionallyTestedDevice f)
						{
							if ((other.m_members[j] is FunctionallyTestedDevice p) && f.DeepEquals(p))
								found = true;
						}
					}
				}
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Only the name is hashed, which is consistent with DeepEquals because equal tests always
		/// share a name.
		/// </summary>
		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public FunctionalTest Clone()
		{
			// A pin member's clone starts unresolved, so the clone is resolved only if all its members are.
			var members = Members.Select(m => m.Clone()).ToList();
			return new FunctionalTest(Name, members) { Resolved = Resolved && members.All(m => m.Resolved) };
		}

		/// <summary>
		/// Tests sort by name. A null or non-test argument throws instead of returning a value.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is FunctionalTest other)
				return Name.CompareTo(other.Name);
			throw new ArgumentException("object is not a Functional Test");
		}

		/// <summary>
		/// Current members get the observer right away, and m_observers keeps it for members added
		/// later by AddMembers.
		/// </summary>
		public bool Attach(IErrorAndWarningObserver observer)
		{
			if (m_members != null)
				foreach (FunctionalTestMember ftm in m_members)
					ftm.Attach(observer);
			return m_observers.Add(observer);
		}

		private readonly List<FunctionalTestMember> m_members;

		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
	}
}
