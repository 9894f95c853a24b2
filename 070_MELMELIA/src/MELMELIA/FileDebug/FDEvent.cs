/*
 * Byte event codes are grouped by their high nibble: 0x0 stream control, 0x10 time, 0x20 ioctl,
 * 0x30 async I/O, 0x40 device and licence, 0x60 keys, 0x70 file calls, 0x80 source file, 0x90
 * runner, 0xa0 probe and 0xb0 scan chain. Zero is reserved as Invalid.
 */
namespace MELMELIA.FileDebug
{
    public enum FDEvent : byte
    {
        Invalid = 0x00,

        ThreadName = 0x01,
        EndOfStream = 0x02,

        Time = 0x10,

        IoctlEnqueue = 0x20,
        IoctlStart = 0x21,
        IoctlDequeue = 0x22,
        IoctlComplete = 0x23,
        IoctlError = 0x24,
        IoctlDequeueFinish = 0x25,

        AsyncDequeue = 0x30,
        AsyncMerge = 0x31,
        PureWriteComplete = 0x32,
        WriteComplete = 0x33,
        ReadComplete = 0x34,
        AsyncSubmit = 0x35,

        DeviceOpen = 0x40,
        DriverVersion = 0x41,
        LicenseCheck = 0x42,
        NetworkLicenseCheck = 0x43,

        KeyPress = 0x60,
        KeyAvailable = 0x61,

        Fopen = 0x70,
        Fclose = 0x71,
        Fread = 0x72,
        Fwrite = 0x73,
        Fseek = 0x74,
        Ftell = 0x75,
        Access = 0x76,
        Flen = 0x77,
        Fexists__unused = 0x78,
        Flock = 0x79,

        SourceFile = 0x80,

        XJRunnerQueue = 0x90,
        XJRunnerTckFreq = 0x91,

        SpeaProbeMovementCalculation = 0xa0,
        SpeaVoltageRead = 0xa1,

        ScanChainStatus = 0xb1,
        ScanChainQueue = 0xb2,
        ScanChainTogglePins = 0xb3,
    }
}
