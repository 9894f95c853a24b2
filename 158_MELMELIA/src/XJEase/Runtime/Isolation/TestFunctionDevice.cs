/*
 * Serializable test function bound to one device, recording its board name and component
 * reference.
 */
using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Runtime.Isolation
{
[Serializable]
internal class TestFunctionDevice : TestFunction
{
    public readonly string BoardName;
    public readonly string DeviceRef;


    public TestFunctionDevice(RunnerTestGroup group, DeviceTestFunction runnerFunction, string codeName)
        : base(group, runnerFunction, TestFunctionType.Test, codeName)
    {
        // Both strings are copied from the resolved component when the object is built.
        var cpt = runnerFunction.Device.NCComponent;
        BoardName = cpt.Board.Name;
        DeviceRef = cpt.Reference;
    }
}
}
