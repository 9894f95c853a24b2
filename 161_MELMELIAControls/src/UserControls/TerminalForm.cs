/*
 * Gives the handler signature for events that carry CommandEnteredEventArgs.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.UserControls
{
    public delegate void EventCommandEntered(object sender, CommandEnteredEventArgs e);

}
