using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by EmptyLayer, Layer.</summary>
    internal interface ILayer
    {
        SharpDX.Color Colour { get; }
        bool Enabled { get; }
        float Opacity { get; }
        string Name { get; }
        int Order { get; set; }
        void Dispose();
    }
}
