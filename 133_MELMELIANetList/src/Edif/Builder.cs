/*
 * Turns flattened EDIF data into board objects in three passes. Build first creates a component
 * with pins for each flattened cell. It then adds those pins to nets, looking each net up by its
 * display name. Last, it gives every pin still without a net a generated net of its own. The order
 * matters: the net pass reads the Pin recorded on each port, and the final check only catches pins
 * that neither earlier pass attached.
 */
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Edif
{
    internal class Builder
    {
        /// <summary>
        /// Passed to CreateDummyNet for each net generated for a pin that no net reached.
        /// </summary>
        private const string CreatedNetPrefix = "__Created__/";
        private readonly FlattenedData m_data;
        private readonly NCBoard m_board;

        /// <summary>
        /// Read by Build, so it must be set before Build is called.
        /// </summary>
        public bool AddBomDescriptions { get; set; }

        public Builder(FlattenedData flatData, NCBoard board)
        {
            m_data = flatData;
            m_board = board;
        }

        public void Build()
        {
            foreach (var cell in m_data.Components)
            {
                CreateNCComponent(cell, m_board, AddBomDescriptions);
            }

            foreach (var net in m_data.Nets)
            {
                CreateNCNet(net, m_board);
            }

            CheckUnconnectedPins();
        }

        private NCComponent CreateNCComponent(Flatten.WCell cell, NCBoard board, bool addBomInfo = false)
        {
            string cellType = cell.View.Name.DisplayName;
            // A cell with no instance name takes its view's display name as its reference.
            string cptRef = cell.Name ?? cellType;

            var comp = NCFactory.CreateComponent(board, cptRef);

            foreach (var pin in cell.FlatPorts)
            {
                pin.CreateNCPin(comp);
            }

            if (addBomInfo)
            {
                comp.Bom = new BomDetails(comp.Reference, cell.View.Cell.Name.DisplayName);
            }

            return comp;
        }

        private NCNet CreateNCNet(Flatten.WNet net, NCBoard board)
        {
            var ncNet = NCFactory.GetNet(board, net.DisplayName);

            // Ports with a null Pin are skipped. A non-null result from AddPin counts as the
            // error. Because Select is lazy and FirstOrDefault stops at the first error, pins
            // after a failing one are never added. Cast throws InvalidCastException for any port
            // that is not a WPortSingle.
            var error = net.Ports.Select(p => p.Port).Cast<Flatten.WPortSingle>().Select(p => p.Pin).Where(p => p != null).Select(p => ncNet.AddPin(p)).FirstOrDefault(e => e != null);
            if (null != error)
                throw new EdifException(error.Message);
            else
                return ncNet;
        }

        private void CheckUnconnectedPins()
        {
            foreach (var cpt in m_board.Components)
            {
                foreach (var pin in cpt.Pins.Where(p => null == p.Net))
                {
                    // Runs only for pins that are still without a net after every net in the data
                    // has been processed.
                    var net = pin.CreateDummyNet(CreatedNetPrefix);
                    net.Category = NetCategory.Unknown;
                }
            }
        }
    }
}
