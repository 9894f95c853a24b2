/*
 * Carries a scale change as a current and a previous value. Both arrive as decimal and are stored
 * as float.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class ImageScaleEventArgs : EventArgs
    {
        public ImageScaleEventArgs(decimal currentScaleValue, decimal previousScaleValue)
        {
            PreviousScaleValue = (float) previousScaleValue;
            CurrentScaleValue = (float) currentScaleValue;
        }

        public float PreviousScaleValue { get; }
        public float CurrentScaleValue { get; }
    }
}
