/*
 * Creates and looks up the components, nets and pins of an NCBoard while a netlist is parsed.
 * CreateComponent is strict and raises a ParseException carrying the source location for a missing
 * or duplicate name. GetNet and the private GetComponent instead create and add whatever is
 * absent. Because of this, the pin factories accept component references that have not yet been
 * declared.
 */
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class NCFactory
    {
        public static NCComponent CreateComponent(NCBoard board, string cptRef, FileLocation location)
        {
            Guard.AgainstNull(board, nameof(board));

            if (cptRef == null)
            {
                throw new ParseException(location, "Cannot create a component without a name.");
            }

            var component = new NCComponent(cptRef);

            // A null result is reported to the user as a name clash on the board, tied to where
            // the component was parsed.
            if (board.AddComponent(component) == null) // AddComponent returns null on failure
            {
                throw new ParseException(location, $"A component called '{cptRef}' already exists on the board.");
            }

            return component;
        }

        public static NCNet GetNet(NCBoard board, string netName)
        {
            Guard.AgainstNull(board, nameof(board));
            Guard.AgainstNull(netName, nameof(netName));

            // A null lookup means the net is absent, so one is built with false as its flag and
            // added. Repeated calls with one name then return the same net.
            var net = board.Nets[netName];

            if (net == null)
            {
                net = new NCNet(netName, false);
                board.AddNet(net);
            }

            return net;
        }

        public static NCPin CreatePin(NCBoard board, string compRef, string pinNum)
        {
            Guard.AgainstNull(pinNum, nameof(pinNum));

            var component = GetComponent(board, compRef);
            var pin = new NCPin(pinNum);

            return component.AddPin(pin);
        }

        public static NCPin CreateNotConnectedPin(NCBoard board, string compRef, string pinNum)
        {
            Guard.AgainstNull(pinNum, nameof(pinNum));

            var component = GetComponent(board, compRef);
            var pin = new NCPin(pinNum);

            return component.AddNotConnectedPin(pin);
        }

        /// <summary>
        /// Unlike CreateComponent, an unknown reference silently creates and adds a component, and
        /// the AddComponent result is not checked.
        /// </summary>
        private static NCComponent GetComponent(NCBoard board, string compRef)
        {
            Guard.AgainstNull(board, nameof(board));
            Guard.AgainstNull(compRef, nameof(compRef));

            var component = board.GetComponent(compRef);

            if (component == null)
            {
                component = new NCComponent(compRef);
                board.AddComponent(component);
            }

            return component;
        }
    }
}
