/*
 * Holds a tree of geometry groups under one root and routes creation, lookup, clearing, deletion,
 * transparency, bounds and drawing to it. Creating and finding a group share FindGroup, which adds
 * the child when it is missing. Id-based operations search every level of the tree for the parent.
 */
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public class GeometryStorage
	{
		/// <summary>
		/// Root of the tree, with a null parent and an empty id.
		/// </summary>
		protected GeometryItem.GeometryItemsGroup Root { get; private set; }

		private void InitDefaultGroup()
		{
			// Filling default root.
			this.Root = new GeometryItem.GeometryItemsGroup(null, string.Empty);
		}

		public GeometryStorage()
		{
			this.InitDefaultGroup();
		}

		/// <summary>
		/// A null parent means the root. A missing child is created here, so this never returns
		/// null.
		/// </summary>
		private GeometryItem.GeometryItemsGroup FindGroup(IGeometryGroupContext parent, string id)
		{
			GeometryItem.GeometryItemsGroup parentGroup = parent?.Group ?? this.Root;

			// An id equal to the parent's own id returns the parent, so an empty id under the root
			// returns the root itself.
			if (parentGroup.GroupId == id)
				return parentGroup;

			var group = parentGroup.FindChild(id);
			if (group == null)
				group = parentGroup.AddGroup(id);

			return group;
		}

		public GeometryGroupContext CreateOrFindGroup(IGeometryGroupContext parent, string id, IDrawTransform transform)
		{
			var group = this.FindGroup(parent, id);
			return new GeometryGroupContext(group, transform);
		}

		/// <summary>
		/// Hands out a context only while the group is empty, letting callers fill a group once and
		/// reuse it afterwards.
		/// </summary>
		public bool CreateOrFindEmptyGroup(IGeometryGroupContext parent, string id, out IGeometryGroupContext context, IDrawTransform transform)
		{
			var group = this.FindGroup(parent, id);

			if (group.IsEmpty)
			{
				context = new GeometryGroupContext(group, transform);
				return true;
			}

			context = null;
			return false;
		}

		/// <summary>
		/// An empty parentId starts the search at the root, and an empty groupId checks that group
		/// itself. The result is true only when the group is found and holds content.
		/// </summary>
		public bool HasGroup(string parentId, string groupId, bool iterateAllLevels)
		{
			GeometryItem.GeometryItemsGroup group = this.Root;

			if (!string.IsNullOrEmpty(parentId))
				group = group.FindGroup(parentId, iterateAllLevels);

			if (group == null)
				return false;

			if (!string.IsNullOrEmpty(groupId))
				group = group.FindGroup(groupId, iterateAllLevels);

			// A group that is not found gives false.
			return !group?.IsEmpty ?? false;
		}

		/// <summary>
		/// An empty groupId clears the parent group itself; a parent or group that is not found
		/// does nothing.
		/// </summary>
		public void ClearGroup(string parent, string groupId)
		{
			var parentGroup = this.Root.FindGroup(parent, true);

			if (parentGroup != null)
			{
				if (string.IsNullOrEmpty(groupId))
					parentGroup.Clear();
				else
				{
					var group = parentGroup.FindGroup(groupId, true);

					group?.Clear();
				}
			}
		}

		public void ClearCache()
		{
			this.Root.ClearCache();
		}

		/// <summary>
		/// Removes the child with groupId from the parent found anywhere in the tree; an unknown
		/// parent does nothing.
		/// </summary>
		public void DeleteGroup(string parent, string groupId)
		{
			var parentGroup = this.Root.FindGroup(parent, true);

			parentGroup?.DeleteChild(groupId);
		}

		public void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
		{
			this.Root.Draw(graphics, drawRect, zoom);
		}

		public void MakeGroupTransparent(string id, byte alpha)
		{
			var group = this.Root.FindGroup(id, true);
			group?.MakeTransparent(alpha);
		}

		public RawRectangleF GetBounds()
		{
			// Falls back to an all-zero rectangle when the root reports no bounds.
			return this.Root.GetBounds(out var bounds) ? bounds : new RawRectangleF(0, 0, 0, 0);
		}
	}
}
