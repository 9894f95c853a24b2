using SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by SelectableComponent, SelectableNet, SelectablePin, SelectablePoint.</summary>
    internal interface ISelectable
    {
        SelectionType Type { get; }
        string Reference { get; }
        bool Equals(object other);
        int GetHashCode();
    }
}
