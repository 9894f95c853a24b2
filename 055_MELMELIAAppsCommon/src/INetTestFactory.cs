/*
 * Creates a net test from a hardware handle and keyboard, with an optional profile.
 */
using MELMELIA.ConnectionTest.NetTest;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.IO;

namespace MELMELIA.AppsCommon
{
    public interface INetTestFactory
    {
        INetTest Create(HardwareHandle hh, Keyboard keyboard, Profile profile = null);
    }
}
