/*
 * Declares two ways of attaching test functions to a device file: with a library file supplied, or
 * with the device file alone.
 */
using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    public interface IDeviceFileFunctionInfoController
    {
        void SetDeviceFileTestFunctions(DeviceFile df, LibraryFile file);

        void SetDeviceFileTestFunctions(DeviceFile df);
    }
}
