/*
 * Events for an entered value that is valid, or invalid with a string.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public interface IRaiseValidationError
    {
        event EventHandler ValidValueEntered;
        event EventHandler<ValueEventArgs<string>> InvalidValueEntered;
    }
}
