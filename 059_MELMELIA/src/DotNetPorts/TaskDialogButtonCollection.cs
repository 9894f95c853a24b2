/*
 * Adds a convenience Add that builds, inserts and returns a button, so the caller can keep it, for
 * example to attach Click.
 */
namespace MELMELIA.DotNetPorts
{
    public class TaskDialogButtonCollection : TaskDialogButtonCollectionBase<TaskDialogButton>
    {
        public TaskDialogButton Add(string text, bool enabled = true, bool allowCloseDialog = true) {
            var taskDialogButton = new TaskDialogButton {
                Text = text,
                Enabled = enabled,
                AllowCloseDialog = allowCloseDialog
            };

            // Goes through InsertItem, so this throws while the collection is bound.
            Add(taskDialogButton);
            return taskDialogButton;
        }
    }
}
