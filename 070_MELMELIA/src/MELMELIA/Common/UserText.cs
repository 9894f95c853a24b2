/*
 * Static access point for two process-wide settings. The first is the warning state held by the
 * native Module1 layer, cast between WarningState and WARNING_STATE. The second is the output
 * target of the shared DebugTraceListener instance.
 */
namespace MELMELIA.Common
{
    public static class UserText
    {
        public static WarningState Warnings
        {
            get
            {
                return (WarningState)Module1.GetWarningState();
            }
            set
            {
                Module1.SetWarningState((WARNING_STATE)value);
            }
        }

        public static OutputSource TraceOutputSource
        {
            get
            {
                return DebugTraceListener.Instance.Output;
            }
            set
            {
                DebugTraceListener.Instance.Output = value;
            }
        }
    }
}
