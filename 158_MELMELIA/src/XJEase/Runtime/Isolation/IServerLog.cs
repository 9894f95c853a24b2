/*
 * Line-based log sink that takes either plain text or a format string with arguments.
 */
namespace MELMELIA.XJEase.Runtime.Isolation
{
    public interface IServerLog
    {
        void WriteLine(string format, params object[] args);
        void WriteLine(string text);
    }
}
