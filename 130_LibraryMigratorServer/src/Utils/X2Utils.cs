/*
 * Converts a parameter StringBuilder into a ParameterList through its text; a null builder passes
 * null to the ParameterList constructor.
 */
using DXP;
using System.Text;

namespace LibraryMigrator.Server.Utils
{
    public static class X2Utils
    {
        public static ParameterList ToParameterList(this StringBuilder parameters)
        {
            return new ParameterList(parameters?.ToString());
        }
    }
}
