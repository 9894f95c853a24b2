/*
 * Handles a command key press, returning whether it was processed.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public interface IGlobalCommandKeyProcessor
    {
        bool ProcessCommandKey(Keys keyData);
    }
}
