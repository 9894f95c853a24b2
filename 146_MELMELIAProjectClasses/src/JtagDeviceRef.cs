/*
 * Refers to a JTAG device by board and device name, with an optional core name for a core inside a
 * multicore device. When built from a component, a core on an MCD board is named through its
 * owning MCD. Resolve first lets the base find the device. Then, when a core is named, it replaces
 * the resolved component with that core.
 */
using ProtoBuf;
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using static MELMELIA.Errors.ToLinkExtensions;
using ComponentValue = System.ValueTuple<string, string, MELMELIA.NetClasses.NCComponent?>;
using MELMELIA.NetClasses;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class JtagDeviceRef : DeviceRef
    {
        [ProtoMember(1)]
        public string? Core { get; private set; }

        public JtagDeviceRef(string board, string device) : this(board, device, null) { }

        public JtagDeviceRef(string board, string device, string? core) : base(board, device)
        {
            Core = core;
        }

        /// <summary>
        /// For a core on an MCD board, board and reference come from the owning MCD, and Core holds
        /// the core's own reference. Other components leave Core null.
        /// </summary>
        public JtagDeviceRef(NCComponent component)
            : base(GetComponentValues(component))
        {
            if (component.Board.Type == BoardType.McdBoard)
                Core = component.Reference;
        }

        #region Component

        private static ComponentValue GetComponentValues(NCComponent cpt)
        {
            if (cpt.Board.Type == BoardType.McdBoard)
            {
                var owner = cpt.GetOwningMcd()!;
                return (owner.Board.Name, owner.Reference, cpt);
            }
            else
                return (cpt.Board.Name, cpt.Reference, cpt);
        }

        #endregion

        #region Resolving

        public override Error? Resolve(Project project, NCBoard? contextBoard = null)
        {
            var err = base.Resolve(project, contextBoard);
            if (err != null)
                return err;
            if (Core == null)
                return null;

            // NCComponent is cleared before the lookup, so every error return leaves the reference
            // without a component.
            NCComponent comp;
            var mainComp = NCComponent!;
            NCComponent = null;
            // The resolved component already is the named core when it sits on an MCD board under
            // that reference.
            if (mainComp.Board.Type == BoardType.McdBoard && mainComp.Reference == Core)
            {
                comp = mainComp;
            }
            else if (mainComp.IsMulticoreJtagComponent)
            {
                comp = mainComp.MulticoreBoard!.GetComponent(Core)!;
                if (comp == null)
                    return new Error($"Device {mainComp.ToLink()} does not have a core named {Core}.");
            }
            else
            {
                return new Error($"Device {mainComp.ToLink()} is not a multicore device so does not have a core named {Core}.");
            }
            NCComponent = comp;
            return null;
        }

        #endregion

        /// <summary>
        /// An unresolved reference with a core keeps the core name in its descriptor.
        /// </summary>
        public override DeviceDescriptor ToDescriptor()
        {
            if (Core != null && !Resolved)
                return new JtagDeviceDescriptor(BoardName, Reference, Core);
            return base.ToDescriptor();
        }
    }
}
