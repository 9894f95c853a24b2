using System.Linq;
using System.Windows.Forms;
using MELMELIA.Reflection;

namespace MELMELIA.Controls
{
    public static class ControlHelpExtensions
    {
        /// <summary>The control's help topic for any application, or null when it has none.</summary>
        public static HelpTopicAttribute GetHelpAttribute(this Control control)
        {
            return control.GetType().GetAttributes<HelpTopicAttribute>(true).FirstOrDefault();
        }
    }
}
