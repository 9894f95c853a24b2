/*
 * Database exception for a record that is absent. It has the standard constructors, including one
 * for deserialization.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace MELMELIA.Library
{
  [Serializable]
  class RecordNotFoundException : DbException
  {
    public RecordNotFoundException()
    {
    }

    public RecordNotFoundException(string message) : base(message)
    {
    }

    public RecordNotFoundException(string message, Exception inner) : base(message, inner)
    {
    }

    /// <summary>
    /// Needed by binary serialization to rebuild the exception from its saved state.
    /// </summary>
    protected RecordNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
