/*
 * Event data that carries the SelectionWay of a selection change, fixed at construction.
 */
using System;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(SelectionWay selectionWay)
        {
            SelectionWay = selectionWay;
        }

        public SelectionWay SelectionWay { get; }
    }
}
