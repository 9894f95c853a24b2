using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Target
{
    // The runtime services the generated circuit and device classes call (through the fields of
    // CircuitBase); each is implemented by the Target* class of the same name in Runtime/.

    public interface ITargetIo
    {
        void PrintString(StringValue value, StringValue? formatString = null);
        void PrintInt(IntValue value, StringValue? formatString = null);
        void TestDetailsString(StringValue value, StringValue? formatString = null);
        void TestDetailsInt(IntValue value, StringValue? formatString = null);
        void TestSummary(StringValue summary);
        void PrintDeviceLink(StringValue deviceReference);
        void PrintDeviceLink(StringValue text, StringValue deviceReference);
        void PrintDevicesLink(StringValue text, XJEaseArray<StringValue> deviceReferences);
        void PrintNetLink(StringValue netName);
        void PrintNetLink(StringValue text, StringValue netName);
        void PrintNetsLink(StringValue text, XJEaseArray<StringValue> netNames);
        void PrintPinLink(StringValue pinReference);
        void PrintPinLink(StringValue text, StringValue pinReference);
        void PrintPinsLink(StringValue text, XJEaseArray<StringValue> pinReferences);
        void TestDetailsDeviceLink(StringValue deviceReference);
        void TestDetailsDeviceLink(StringValue text, StringValue deviceReference);
        void TestDetailsDevicesLink(StringValue text, XJEaseArray<StringValue> deviceReferences);
        void TestDetailsNetLink(StringValue netName);
        void TestDetailsNetLink(StringValue text, StringValue netName);
        void TestDetailsNetsLink(StringValue text, XJEaseArray<StringValue> netNames);
        void TestDetailsPinLink(StringValue pinReference);
        void TestDetailsPinLink(StringValue text, StringValue pinReference);
        void TestDetailsPinsLink(StringValue text, XJEaseArray<StringValue> pinReferences);
        void AbsolutePath(StringValue path, ref StringValue result);
        void Fclose(FileValue file);
        void Feof(ref IntValue result);
        void Feof(FileValue file, ref IntValue result);
        void Ferror(ref IntValue result);
        void Ferror(FileValue file, ref IntValue result);
        void Fexists(StringValue filename, ref IntValue result);
        void Fgeti(FileValue file, IntValue width, ref IntValue result);
        void Fgets(FileValue file, ref StringValue result);
        void Flock(FileValue file, IntValue mode, ref IntValue result);
        void Fopen(StringValue filename, StringValue mode, ref FileValue file);
        void Fseek(FileValue file, IntValue offset, IntValue origin);
        void Ftell(FileValue file, ref IntValue result);
        void Funlock(FileValue file);
        void FwriteInt(FileValue file, IntValue value);
        void FwriteString(FileValue file, StringValue value);
    }

    public interface ITargetJtag
    {
        void Flush();
        void StartHoldoff();
        void EndHoldoff();
        void Safe(FileLocation location);
        void ExternalSafe(FileLocation location);
        void CheckChain(ref IntValue result);
        void Conntest(ref IntValue errors);
        void Conntest(IntValue outputLevel, ref IntValue errors);
        void Conntest(IntValue outputLevel, ref IntValue errors, ref IntValue nets, ref IntValue pins);
        void ConntestResult(IntValue index, ref StringValue errorText);
        void PioAccessInputRead(uint pinsToInputRead, bool read);
        IntValue PioAccessReadWrite(PioDriveValues driveValues, bool read);
        void GetJtagDeviceCount(IntValue chainNum, ref IntValue count);
        void GetJtagDevice(IntValue chainNum, IntValue deviceNum, ref StringValue result);
    }

    public interface ITargetJtagDeviceQuery
    {
        void GetIdcode(StringValue deviceRef, ref IntValue mask, ref IntValue code, ref IntValue hasCode);
        void GetIrCapture(StringValue deviceRef, ref IntValue mask, ref IntValue value);
        void GetIrLength(StringValue deviceRef, ref IntValue length);
        void IsInstructionSupported(StringValue deviceRef, StringValue opcode, ref IntValue result);
        void GetOpcode(StringValue deviceRef, StringValue instruction, ref IntValue opcode);
    }

    public interface ITargetRawJtag
    {
        void Start();
        void End(bool succeeded);
        void SetDrChainLength(IntValue length);
        void SetIrChainLength(IntValue length);
        void ChainStore(bool isDr, IntValue value, BitRange? range);
        IntValue ChainLoad(bool isDr);
        void DeviceStoreValue(bool isDr, StringValue deviceRef, IntValue value, IntValue width);
        void DeviceStoreOpcode(StringValue deviceRef, StringValue opcode);
        IntValue DeviceLoad(bool isDr, StringValue deviceRef);
        void Scan(bool isDr, JtagState jtagState);
        void Scan2(bool isDr, StringValue stateName);
        void GotoState(JtagState state);
        void GotoState2(StringValue stateName);
        void InState(JtagState state);
        void InState2(StringValue stateName);
        void Wait(IntValue clocks);
        void GetFrequency(ref IntValue frequency);
        void SetFrequency(IntValue freq);
        IntValue Safe(StringValue deviceRef);
        void SetBrokenChainDetection(IntValue enabled);
        void GetBrokenChainDetection(ref IntValue enabled);
    }

    public interface ITargetSetStatements
    {
        IEnumerable<XJInteger.IntValue> SetStatementsLine(IEnumerable<SetStatement> sets, FileLocation location);
        void SetupForSimulation();
        void CleanupAfterSimulation();
    }

    public interface ITargetSetDefaultStatements
    {
        void SetDefault(IEnumerable<SetDefaultStatement> defaultSetStatements, FileLocation location);
        void ResetDefault(IEnumerable<StringValue> pinRef, FileLocation location);
    }

    public interface ITargetSwd
    {
        void StartSwdBlock();
        void EndSwdBlock();
        void RawSend(IntValue length, IntValue data);
        void RawReceive(IntValue length, ref IntValue data);
        void Read(IntValue ap, IntValue address, ref IntValue data);
        void Write(IntValue ap, IntValue address, IntValue data);
    }

    public interface ITargetSys
    {
        void Asc(StringValue @char, ref IntValue result);
        void Char(IntValue ascii, ref StringValue result);
        void Bin(IntValue value, ref StringValue result);
        void Dec(IntValue value, ref StringValue result);
        void Hex(IntValue value, ref StringValue result);
        void Strtoint(StringValue @string, ref IntValue result);
        void Log(IntValue value, ref IntValue result);
        void Alert();
        void Format(IntValue value, StringValue format, ref StringValue result);
        void GetOscOutputFrequency(ref IntValue frequency);
        void SetOscOutputFrequency(IntValue freq);
        void GetKey(ref IntValue result);
        void HasPassed(StringValue function, ref IntValue result);
        void HasRun(StringValue function, ref IntValue result);
        void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, ref StringValue input);
        void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValue input);
        void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, ref StringValue input, ref IntValue cancelled);
        void InputBox(StringValue prompt, StringValue title, StringValue defaultInput, StringValue imageFilename, ref StringValue input, ref IntValue cancelled);
        void MessageBox(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, ref IntValue result);
        void MessageBox(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, StringValue imageFilename, ref IntValue result);
        void MessageBoxAsync(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal);
        void MessageBoxAsync(StringValue message, StringValue title, IntValue iconVal, IntValue buttonsVal, StringValue imageFilename);
        void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename);
        void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValue cancelled);
        void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename);
        void ShowOpenFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValue cancelled);
        void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename);
        void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, ref StringValue filename, ref IntValue cancelled);
        void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename);
        void ShowSaveFileDialog(StringValue title, XJEaseArray<StringValue> filters, StringValue initialPath, ref StringValue filename, ref IntValue cancelled);
        void NanoSleep(IntValue ns);
        void Now(ref IntValue result);
        IntValue PinFrequency(IntValue pinNumArg, IntValue timeArg);
        IntValue PinVoltage(IntValue pinNumArg);
        void ResultOf(StringValue function, ref IntValue result);
        void RunStapl(StringValue filename, StringValue action, StringValue devices, ref IntValue result);
        void RunStapl(StringValue filename, StringValue action, StringValue devices, IntValue optionsValue, ref IntValue result);
        void RunSvf(StringValue filename, StringValue devices, ref IntValue result);
        void RunSvf(StringValue filename, StringValue devices, IntValue optionsValue, ref IntValue result);
        void Sleep(IntValue ms);
        void System(StringValue commandline, ref IntValue result);
        void WaitKey(ref IntValue result);
        void IncModuleDepth();
        void DecModuleDepth();
    }
}
