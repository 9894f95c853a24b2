/*
 * A DesignerPluginException subtype that carries only a message.
 */
using System;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    [Serializable]
    public class ProjectNotReadyException : DesignerPluginException
    {
        public ProjectNotReadyException(string message) : base(message) { }
    }
}
