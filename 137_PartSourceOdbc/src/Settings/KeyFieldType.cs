/*
 * Row identity: internal ID or MPN plus manufacturer; InternalId makes keyword searches skip null
 * keys.
 */
namespace PartSource.Odbc.Settings
{
	public enum KeyFieldType
	{
		InternalId = 1,
		MpnAndManufacturer = 2
	}
}
