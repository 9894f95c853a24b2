/*
 * Edits a TestList without changing it: each edit method copies the groups or the conditions into
 * a list, changes the copy, and returns a new TestList that keeps the other part of the original.
 * The index methods find a node's position in a flat layout where each group without a condition
 * takes its own position. All groups that share a condition name take one position, at the place
 * where that name first appears. The same layout is applied to the functions inside one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Utility;

namespace MELMELIA.AppsCommon
{
	public static class TestListExtensions
	{
		public static TestList AppendGroup( this TestList testList, RunnerTestGroup newGroup, bool checkNames = false )
		{
			// Name checking applies only to the incoming group, before it joins the copied list.
			if(checkNames)
				newGroup = newGroup.ReplaceDuplicateNames();

			var groupList = testList.ToList();
			groupList.Add(newGroup);
			return new TestList(groupList, testList.Conditions);
		}

		public static TestList InsertGroup( this TestList testList, int index, RunnerTestGroup newGroup, bool checkNames = false )
		{
			if(checkNames)
				newGroup = newGroup.ReplaceDuplicateNames();

			var groupList = testList.ToList();
			// List.Insert throws ArgumentOutOfRangeException when index is negative or above the
			// group count; an index equal to the count appends.
			groupList.Insert(index, newGroup);
			return new TestList(groupList, testList.Conditions);
		}

		public static TestList ReplaceGroup( this TestList testList, RunnerTestGroup oldGroup, RunnerTestGroup newGroup, bool checkNames = false )
		{
			if(checkNames)
				newGroup = newGroup.ReplaceDuplicateNames();

			var groupList = testList.ToList();
			// IndexOf matches by the group's Equals, so if equal groups repeat, only the first one
			// is replaced.
			var index = groupList.IndexOf(oldGroup);
			if(index < 0)
				throw new ArgumentException("The test group to replace is not in the test list.", nameof(oldGroup));

			groupList[index] = newGroup;
			return new TestList(groupList, testList.Conditions);
		}

		public static TestList RemoveGroup( this TestList testList, RunnerTestGroup group )
		{
			var groupList = testList.ToList();
			// Remove drops only the first equal group; an absent group is ignored and a new,
			// identical TestList is still returned.
			groupList.Remove(group);
			return new TestList(groupList, testList.Conditions);
		}

		public static TestList ReplaceAll( this TestList testList, IEnumerable<RunnerTestGroup> newGroups )
		{
			return new TestList(newGroups, testList.Conditions);
		}

		public static TestList AddCondition( this TestList testList, RunnerCondition condition )
		{
			var list = testList.Conditions.ToList();
			// A condition already present returns the original instance rather than a copy.
			if(list.Contains(condition))
				return testList;

			list.Add(condition);
			return new TestList(testList, list);
		}

		public static TestList ReplaceCondition( this TestList testList, RunnerCondition oldCondition, RunnerCondition newCondition )
		{
			var conditionList = testList.Conditions.ToList();
			if (!conditionList.Contains(oldCondition))
				throw new ArgumentException("The condition to replace is not in the test list.", nameof(oldCondition));

			conditionList.Remove(oldCondition);

			// Replacing with RunnerCondition.None just removes the old condition, and a new
			// condition already in the list is not added twice.
			if (newCondition != RunnerCondition.None && !conditionList.Contains(newCondition))
				conditionList.Add(newCondition);

			return new TestList(testList, conditionList);
		}

		public static TestList ClearUnusedConditions(this TestList testList)
		{
			var usedGroupNames = testList.Select(g => g.ConditionName).Distinct();
			var usedFuncNames = testList.SelectMany(g => g.Functions).Select(f => f.ConditionName).Distinct();
			var usedConditionNames = usedGroupNames.Concat(usedFuncNames);

			// A condition is kept when any group, or any function in any group, uses its name.
			var conditions = testList.Conditions.Where(c => usedConditionNames.Contains(c.Name));
			return new TestList(testList, conditions);
		}

		public static int IndexOfGroupConditionNode( this TestList testList, string conditionName )
		{
			// Example: groups with conditions "", "A", "A", "", "B" take positions 0, 1, 1, 2, 3,
			// so looking up "B" returns 3 after counting the first "", the first "A" and the
			// second "".
			var index = 0u;
			var visitedGroups = new List<string>();

			foreach(var g in testList)
			{
				if(g.ConditionName.Length == 0)
					index++;
				else if(g.ConditionName.Equals(conditionName))
					return (int)index;
				else if(!visitedGroups.Contains(g.ConditionName))
				{
					visitedGroups.Add(g.ConditionName);
					index++;
				}
			}
			throw new InvalidOperationException("The target condition is not a group condition or not in the testlist.");
		}

		public static int IndexOfGroupNodeWithoutCondition( this TestList testList, RunnerTestGroup targetGroup )
		{
			// Only groups without a condition have a node of their own; groups with a condition
			// are located by IndexOfGroupNodeInConditionNode.
			if(targetGroup.ConditionName != "")
				throw new ArgumentException("The target group has a condition set.", nameof(targetGroup));

			var index = 0u;
			var visitedGroups = new List<string>();

			foreach(var g in testList)
			{
				if(g.Equals(targetGroup))
					return (int)index;
				else if(g.ConditionName.Length == 0)
					index++;
				else if(!visitedGroups.Contains(g.ConditionName))
				{
					visitedGroups.Add(g.ConditionName);
					index++;
				}
			}
			throw new InvalidOperationException("The target group is not in the testlist.");
		}

		public static int IndexOfGroupNodeInConditionNode( this TestList testList, RunnerTestGroup targetGroup )
		{
			if(targetGroup.ConditionName.Length == 0)
				throw new ArgumentException("The target group does not have a condition set on it.", nameof(targetGroup));

			var index = 0u;

			// Only groups with the target's condition are counted, giving the target's position
			// inside that condition's node.
			foreach(var g in testList.Where(g => g.ConditionName.Equals(targetGroup.ConditionName)))
			{
				if(g.Equals(targetGroup))
					return (int)index;

				index++;
			}
			throw new InvalidOperationException("The target group is not in the testlist.");
		}

		public static int IndexOfFunctionConditionNode( this RunnerTestGroup parentGroup, string conditionName )
		{
			// Uses the same counting as IndexOfGroupConditionNode, applied to the functions of one
			// group.
			var index = 0u;
			var visitedFunctions = new List<string>();

			foreach(var f in parentGroup.Functions)
			{
				if(f.ConditionName.Length == 0)
					index++;
				else if(f.ConditionName.Equals(conditionName))
					return (int)index;
				else if(!visitedFunctions.Contains(f.ConditionName))
				{
					visitedFunctions.Add(f.ConditionName);
					index++;
				}
			}
			throw new InvalidOperationException("The target condition is not contained inside the parent group.");
		}

		public static int IndexOfFunctionNode( this RunnerTestGroup parentGroup, RunnerTestFunction targetFunction )
		{
			var index = 0u;

			// A function with a condition gets its position among functions sharing that
			// condition; an unconditioned one gets its position among top-level nodes, with each
			// condition counted once.
			if(targetFunction.ConditionName != "")
			{
				foreach(var f in parentGroup.Where(f => f.ConditionName.Equals(targetFunction.ConditionName)))
				{
					if(f.Equals(targetFunction))
						return (int)index;
					else
						index++;
				}
			}
			else
			{
				var visitedFunctions = new List<string>();

				foreach(var f in parentGroup)
				{
					if(f.Equals(targetFunction))
						return (int)index;
					else if(f.ConditionName.Length == 0)
						index++;
					else if(!visitedFunctions.Contains(f.ConditionName))
					{
						visitedFunctions.Add(f.ConditionName);
						index++;
					}
				}
			}
			throw new InvalidOperationException("Cannot find target function in the parent group.");
		}
	}
}
