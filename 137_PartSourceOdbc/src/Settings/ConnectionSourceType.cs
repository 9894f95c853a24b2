/*
 * Two ways a connection source is defined, numbered from 1.
 */
namespace PartSource.Odbc.Settings
{
	public enum ConnectionSourceType
	{
		Wizard = 1,
		Manual = 2
	}
}
