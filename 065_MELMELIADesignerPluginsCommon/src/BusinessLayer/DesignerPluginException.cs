/*
 * Defines a serializable exception that carries only a caller-supplied message to its handlers.
 */
using System;
using System.Runtime.Serialization;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
  [Serializable]
  public class DesignerPluginException
      : Exception
  {

    public DesignerPluginException(string message) : base(message)
    {}

    /// <summary>
    /// Restores the exception's state when it is deserialized from serialized data.
    /// </summary>
    protected DesignerPluginException(SerializationInfo info, StreamingContext context) : base(info, context)
    {}
  }
}
