/*
 * Declares a named power net of a given type and, when resolved against a board, marks the
 * matching NCNet with the corresponding net category. A failed lookup is stored in an error check
 * that observers subscribe to through Attach, and a later success or Detach clears it. Detach also
 * asks the net to reclassify itself before dropping the reference. Equality uses type and name,
 * while the key and hash use the name alone.
 */
using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public sealed class PowerNet : IPreambleItem, IHasKey, IErrorAndWarningObservable
    {
        /// <summary>
        /// Holds the current resolve error. It is null after a successful resolve or after Detach.
        /// </summary>
        private readonly ErrorCheck m_checkResolved;

        public PowerNetType Type { get; }
        public String Name { get; }

        public FileLocation Location { get; set; }

        public NCNet? NCNet { get; private set; }
        public Boolean Resolved { get; private set; }

        public String Key => Name;

        public PowerNet(PowerNetType type, String name)
        {
            Type = type;
            Name = name;
            m_checkResolved = new SimpleErrorCheck();
        }

        /// <summary>
        /// Does nothing once resolved. A failed lookup leaves Resolved false, so a later call, for
        /// example with another board, tries again.
        /// </summary>
        public void Resolve(NCBoard board)
        {
            if (!Resolved)
            {
                var ncnet = (NCNet?)board.ResolveNet(Name);
                if (ncnet == null)
                {
                    m_checkResolved.Error = new Error(Location, $"Unable to find {(Type == PowerNetType.Power ? "Power" : "Ground")} net '{Name}' on board {board.Name}.")
                    {
                        Screens = new[] { ScreenId.Netlist }
                    };
                    return;
                }
                m_checkResolved.Error = null;
                // Maps the type to a category: Power becomes Power, Ground becomes Ground, and any
                // other type becomes NoConnect.
                if (Type == PowerNetType.Power)
                {
                    ncnet.SetAsPowerGroundNet(NetCategory.Power, false);
                }
                else if (Type == PowerNetType.Ground)
                {
                    ncnet.SetAsPowerGroundNet(NetCategory.Ground, false);
                }
                else
                {
                    ncnet.SetAsPowerGroundNet(NetCategory.NoConnect, false);
                }

                NCNet = ncnet;
                Resolved = true;
            }
        }

        public void Detach()
        {
            // Only a resolved instance holds a net, so Reclassify runs only then.
            if (Resolved)
                NCNet!.Reclassify();

            NCNet     = null;
            Resolved  = false;
            m_checkResolved.Error = null;
        }

        public Boolean Attach(IErrorAndWarningObserver observer) => m_checkResolved.Attach(observer);

        public override Boolean Equals(Object? obj)
        {
            var pnet = obj as PowerNet;
            if (pnet == null)
                return false;
            if (Type != pnet.Type)
                return false;
            if (Name != pnet.Name)
                return false;

            return true;
        }

        /// <summary>
        /// Hashing by name alone stays consistent with Equals, because equal instances share a
        /// name. A Power net and a Ground net with the same name share a hash.
        /// </summary>
        public override Int32 GetHashCode() => Name.GetHashCode();

        public override String ToString() => $"{Type}: {Name}";

        /// <summary>
        /// The clone keeps type, name and location but gets its own new error check, so observers
        /// attached to the original are not carried over and it starts unresolved.
        /// </summary>
        public PowerNet Clone()
        {
            return new PowerNet(Type, Name)
            {
                Location = Location,
                Resolved = false
            };
        }
    }
}
