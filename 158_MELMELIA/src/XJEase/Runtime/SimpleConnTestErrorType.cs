/*
 * Lists the kinds of connection-test error. Each value after None is its own single bit, from 0x1
 * up to 0x200. Each also carries a Description text, so Stuck0 reads "Stuck L", Stuck1 reads
 * "Stuck H" and LogicValue reads "Logic".
 */
namespace MELMELIA.XJEase.Runtime
{
    public enum SimpleConnTestErrorType
    {
        [System.ComponentModel.Description("None")]
        None = 0x0,
        [System.ComponentModel.Description("Short")]
        Short = 0x1,
        [System.ComponentModel.Description("PossShort")]
        PossShort = 0x2,
        [System.ComponentModel.Description("InvShort")]
        InvShort = 0x4,
        [System.ComponentModel.Description("Stuck L")]
        Stuck0 = 0x8,
        [System.ComponentModel.Description("Stuck H")]
        Stuck1 = 0x10,
        [System.ComponentModel.Description("Open")]
        Open = 0x20,
        [System.ComponentModel.Description("Unknown")]
        Unknown = 0x40,
        [System.ComponentModel.Description("Pull")]
        Pull = 0x80,
        [System.ComponentModel.Description("DiffSignal")]
        DiffSignal = 0x100,
        [System.ComponentModel.Description("Logic")]
        LogicValue = 0x200,
    }
}
