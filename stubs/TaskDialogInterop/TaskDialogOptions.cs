// Stand-in for TaskDialogInterop: the task dialog settings the callers fill in.
namespace TaskDialogInterop
{
    public enum VistaTaskDialogIcon
    {
        None = 0,
        Warning,
        Error,
        Information,
        Shield
    }

    public class TaskDialogOptions
    {
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string Content { get; set; }
        public string[] CommandButtons { get; set; }
        public VistaTaskDialogIcon MainIcon { get; set; }
        public bool AllowDialogCancellation { get; set; }
    }
}
