/*
 * Exposes a count and an event raised when all actions have finished.
 */
using System;

namespace MELMELIA.Controls.Browser
{
    internal interface ICountBrowerActions
    {
        int Count { get; }
        event EventHandler AllFinished;
    }
}
