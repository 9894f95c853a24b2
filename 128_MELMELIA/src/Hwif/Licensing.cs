/*
 * Lets a licensing check callback be called or installed by reference across application domain
 * boundaries, since both classes derive from MarshalByRefObject. LocalForwarder passes the serial
 * number and module unchanged to the callback it was built with. RemoteRegistration stores a given
 * callback in Licensing.CheckCallback.
 */
using System;
using System.Runtime.InteropServices;
using MELMELIA.Hwif;

class LocalForwarder : MarshalByRefObject
{
    LicensingCheckCallback m_callback;

    public LocalForwarder(LicensingCheckCallback callback)
    {
        m_callback = callback;
    }

    /// <summary>
    /// The bool result is marshaled as a one-byte value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Check(uint serialNo, AuthModule module)
    {
        return m_callback(serialNo, module);
    }
}

class RemoteRegistration : MarshalByRefObject
{
    public void RegisterCallback(LicensingCheckCallback callback)
    {
        Licensing.CheckCallback = callback;
    }
}

namespace MELMELIA.Hwif
{
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool LicensingCheckCallback(UInt32 serialNo, AuthModule module);

    public delegate AuthCodePurpose LicensingGetAuthTypeCallback(AuthModule modules);
}
