// Stand-in for the Windows API Code Pack: the taskbar settings of this process.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public string ApplicationId { get; set; }
    }
}
