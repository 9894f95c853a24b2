using MELMELIA.Controls;
using System.Windows.Forms;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// Null object that allows <see cref="SchematicViewer"/> to handle undefined resolving correctly.
    /// </summary>
    internal class NullSchematicCommandKeyProcessor : IGlobalCommandKeyProcessor
    {
        /// <summary>
        /// Returning false tells the caller that no key was handled.
        /// </summary>
        public bool ProcessCommandKey(Keys keyData)
        {
            return false;
        }
    }
}
