using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by EmptyLayer, Layer.</summary>
    internal interface ILayer
    {
        SharpDX.Color Colour { get; set; }
        bool Enabled { get; set; }
        float Opacity { get; set; }
        string Name { get; }
        int Order { get; set; }
        void Dispose();
    }
}
