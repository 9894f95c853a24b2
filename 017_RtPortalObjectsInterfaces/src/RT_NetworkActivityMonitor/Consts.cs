/*
 * Declares an empty outer Consts and a nested Common.Consts.
 */
namespace RT_NetworkActivityMonitor
{
	public class Consts
	{
	}

	namespace Common
	{
		public class Consts
		{
			public const string cAllowedNetworkActivity_IniSection = "AllowedNetworkActivity";
		}
	}
}
