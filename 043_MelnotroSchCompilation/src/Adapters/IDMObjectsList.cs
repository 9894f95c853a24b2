/*
 * Keeps a mixed list of adapters and answers count and index queries per object type. It does this
 * by grouping the list by type and recording where each type's block starts. Any Add, Remove or
 * copy marks the grouping stale, and the next typed read or index read regroups the list first.
 */
using System;
using Melnotro.Sch.Compilation.Compiler;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class IDMObjectsList
	{
		/// <summary>
		/// offset[t] is the start of type t's block and offset[t + 1] its end, so a block's count
		/// is the difference between the two.
		/// </summary>
		private int[] offset;
		private bool isReadyToUse;

		public void Add(BaseAdapter baseAdapter)
		{
			MakeListUnusable();
			objects.Add(baseAdapter);
		}

		public void Remove(BaseAdapter baseAdapter)
		{
			MakeListUnusable();
			objects.Remove(baseAdapter);
		}

		public void CopyFromAnotherList(IDMObjectsList anotherList)
		{
			MakeListUnusable();
			objects.AddRange(anotherList.objects);
		}

		public int Count()
		{
			return objects.Count;
		}

		/// <summary>
		/// For example, types 2, 0, 2 become 0, 2, 2 after regrouping. Type 2 then starts at 1, and
		/// type 1 borrows that start, so its count is 0.
		/// </summary>
		public int Count(IDMObjectType type)
		{
			MakeListUsableIfNeeded();
			int typeIndex = (int)type;
			return offset[typeIndex + 1] - offset[typeIndex];
		}

		public bool Any()
		{
			return Count() != 0;
		}

		public bool Any(IDMObjectType type)
		{
			return Count(type) != 0;
		}

		/// <summary>
		/// Regroups before indexing, so positions refer to the grouped order and not to insertion
		/// order.
		/// </summary>
		public BaseAdapter Get(int index)
		{
			MakeListUsableIfNeeded();			
			return objects[index];
		}


		public T Get<T>(int index) where T : BaseAdapter
		{
			return Get(index) as T;
		}

		/// <summary>
		/// index is relative to the start of the type's block, so 0 is the first object of that
		/// type.
		/// </summary>
		public BaseAdapter Get(int index, IDMObjectType type)
		{
			MakeListUsableIfNeeded();			
			return objects[index + offset[(int)type]];
		}

		public T Get<T>(int index, IDMObjectType type) where T : BaseAdapter
		{
			return Get(index, type) as T;
		}

		public BaseAdapter FirstOrDefault()
		{
			if (!Any())
			{
				return null;
			}

			return Get(0);
		}

		public BaseAdapter FirstOrDefault(IDMObjectType type)
		{
			if (!Any(type))
			{
				return null;
			}

			return Get(0, type);
		}

		/// <summary>
		/// Reorders only inside one type's block. Block boundaries do not move, so the offsets stay
		/// valid without regrouping.
		/// </summary>
		public void Sort(IDMObjectType type, IComparer<BaseAdapter> comparator)
		{
			MakeListUsableIfNeeded();
			int typeIndex = (int)type;
			int start = offset[typeIndex];
			int length = offset[typeIndex + 1] - start;
			if (length != 0)
			{
				objects.Sort(start, length, comparator);
			}
		}

		private void MakeListUsableIfNeeded()
		{
			if (isReadyToUse)
			{
				return;
			}

			Sort();
			isReadyToUse = true;
		}

		private void Sort()
		{
			if (offset == null)
			{
				offset = new int[Enum.GetNames(typeof(IDMObjectType)).Length];
			}

			for (int i = 0; i < offset.Length; i++)
			{
				offset[i] = -1;
			}

			// OrderBy is stable, so objects of the same type keep their previous relative order.
			objects = objects.OrderBy(obj => (int)obj.ObjectType()).ToList();

			for (int i = 0; i < objects.Count; i++)
			{
				int typeIndex = (int)objects[i].ObjectType();
				if (offset[typeIndex] == -1)
				{
					offset[typeIndex] = i;
				}
			}

			offset[39] = objects.Count;
			// Walking backward, each type with no objects takes the next type's start, which makes
			// its block empty.
			for (int i = offset.Length - 2; i >= 0; i--)
			{
				if (offset[i] == -1)
				{
					offset[i] = offset[i + 1];
				}
			}
		}

		private void MakeListUnusable()
		{
			isReadyToUse = false;
		}

		private List<BaseAdapter> objects = new List<BaseAdapter>();
	}
}
