/*
 * Wraps a net as a selectable item of the Nets kind, labelled by the net name; equality and
 * hashing both defer to the Net object.
 */
using MELMELIA.Odb.Eda;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal struct SelectableNet : ISelectable
    {
        public SelectionType Type => SelectionType.Nets;
        public Net Net { get; }
        public string Reference => Net.Name;

        public SelectableNet(Net net) => Net = net;

        public bool   Equals(SelectableNet that) => Net.Equals(that.Net);
        public              override bool Equals(object other) => other is SelectableNet net && Equals(net);
        public              override int GetHashCode()         => Net.GetHashCode();
    }
}
