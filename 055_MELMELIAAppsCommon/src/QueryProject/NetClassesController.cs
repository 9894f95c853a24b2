using MELMELIA.Common;
using MELMELIA.Autofac;
using NC = MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class NetClassesController : INetClassesController
    {

        private readonly MELMELIA.ProjectClasses.Project m_project;

        public NetClassesController(IProjectState projectState){
            m_project = projectState.Preamble; 
        }

        /// <summary>
        /// Gets an NCComponent from a given descriptor
        /// </summary>
        /// <param name="descriptor">Descriptor that is either empty (null or empty) or describes a valid device</param>
        /// <returns>The corresponding NCComponent, or null if the descriptor had issues</returns>
        public NC.NCComponent? GetNCComponent(DeviceDescriptor? descriptor)
        {
            // A descriptor without a board name counts as empty and gives null without touching
            // the circuit.
            if (descriptor == null || string.IsNullOrEmpty(descriptor.BoardName))
            {
                return null;
            }

            NC.NCBoard? board = m_project.NCCircuit.GetBoardByName(descriptor.BoardName);
            NC.NCComponent? component = board?.GetComponent(descriptor.Reference);
            // For a multicore core the board component is only the host; the core itself lives on
            // its MulticoreBoard under CoreName.
            if (descriptor is JtagDeviceDescriptor jtagDesc && jtagDesc.IsMcdCore)
            {
                return GetMcdCore(jtagDesc, component);
            }
            return component;
        }

        /// <summary>
        /// Gets the core of a multicore device with a given descriptor
        /// </summary>
        /// <param name="descriptor">Descriptor that is either empty (null or empty) or corresponds to a mutli-core device</param>
        /// <returns>The corresponding component if it was found, null if not</returns>
        private NC.NCComponent? GetMcdCore(JtagDeviceDescriptor? descriptor, NC.NCComponent? component) {
            if (component != null && descriptor != null && descriptor.IsMcdCore) {
                // Null if the component has no multicore board, so a core descriptor on an
                // ordinary component gives null.
                return component.MulticoreBoard?.GetComponent(descriptor.CoreName);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Gets a pin with a given descriptor
        /// </summary>
        /// <param name="desc">The pin descriptor, which must not be null or empty and must describe a pin which exists</param>
        /// <returns>The pin described by the descriptor, or null if it couldn't be returned</returns>
        public NC.NCPin? GetNCPin(PinDescriptor? desc)
        {
            // Checks the board name here as well so an empty device descriptor returns null before
            // the component lookup.
            if (desc == null || string.IsNullOrEmpty(desc.Device.BoardName))
            {
                return null;
            }

            NC.NCComponent? component = GetNCComponent(desc.Device);
            if (component == null)
            {
                return null;
            }
            // The pin comes from the component's Pins indexer by PinKey; a key that isn't there
            // follows that indexer's behaviour.
            return component.Pins[desc.PinKey];
        }

        /// <summary>
        /// Gets a net with a given descriptor
        /// </summary>
        /// <param name="desc">The net descriptor, which must not be null or empty and must describe a net which exists</param>
        /// <returns>the net described by the descriptor, or null if it couldn't be returned</returns>
        public NC.NCNet? GetNCNet(NetDescriptor? desc)
        {
            if (desc == null || string.IsNullOrEmpty(desc.BoardName))
            {
                return null;
            }

            NC.NCBoard? board = m_project.NCCircuit.GetBoardByName(desc.BoardName);
            if (board == null)
            {
                return null;
            }
            
            return board.GetNet(desc.NetName);
        }
    }
}
