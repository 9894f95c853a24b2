/*
 * Holds the server name string for signal integrity support.
 */
namespace Rt_SiSupport
{
    public class Consts
    {
        public const string cSiSupportServerName = "SiSupport";
    }
}
