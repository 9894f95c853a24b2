/*
 * Names the parameters a connection test accepts, such as net limits, direction, timing, random
 * seeding and external-pin options. It also says whether a run is a full connection test or a net
 * test.
 */
using MELMELIA.ConnectionTest.Data;
using MELMELIA.ConnectionTest.Logic;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.XJEase.Preamble.Parser
{
    internal enum ConnTestParamType
    {
        MaxNets,
        Direction,
        Mode,
        Wait,
        Random,
        Seed,
        CheckAllNets,
        OneWayShorts,
        Dot6Enable,
        Dot6Time,
        LogicEnable,
        InterScanDelay,
        EnableExternalPins,
        EnableXJLink2Pins,
        EnableExternalLogic,
        EnableAllExternalLogic,
        CheckInterBoardShorts,
        FullDataOutput,
        // for **internal** use only
        ComCtrlDiffForced,
        IgnoreSinglePinShort
    }

    internal enum ConnTestType
    {
        ConnTest,
        NetTest
    }
}
