/*
 * Holds a category's id, full path and sort order as fixed values, and converts them into the
 * database category entity.
 */
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	public class FlattenedCategory
	{
		public long Id { get; }
		public string Path { get; }
		public int SortOrder { get; }

		public FlattenedCategory(long id, string path, int sortOrder)
		{
			Id = id;
			Path = path;
			SortOrder = sortOrder;
		}

		internal CategoryEntity ToEntity()
		{
			return new CategoryEntity
			{
				Id = Id,
				Path = Path,
				SortOrder = SortOrder,
			};
		}
	}
}
