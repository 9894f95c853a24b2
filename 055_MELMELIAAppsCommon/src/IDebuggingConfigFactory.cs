/*
 * Factory producing a DebuggingConfig for the XJEase debugger.
 */
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.AppsCommon
{
    public interface IDebuggingConfigFactory
    {
        DebuggingConfig Create();
    }
}
