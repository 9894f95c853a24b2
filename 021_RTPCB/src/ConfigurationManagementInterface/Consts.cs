/*
 * Declares this namespace's Consts class, which holds no constants or members.
 */
using DeviceModelProvider.Interfaces.Constraints;
using EDPlugin.Common.DeviceModelProvider.Interfaces;

namespace ConfigurationManagementInterface
{
    public class Consts
    {

    }
}
