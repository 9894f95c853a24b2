/*
 * Lists the database file kinds a data source can be, plus Unknown.
 */
namespace ComponentSync.Core.Data
{
	public enum DatabaseType
	{
		Excel2003,
		Excel,
		Access,
		Csv,
		Unknown
	}
}
