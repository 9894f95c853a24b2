/*
 * A component part that holds its pins and optional implementations; Component.AddPart and AddPin
 * set the back-references, so a part knows its component and a pin knows its part.
 */
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;

namespace FPGA.PinMapper.Model
{
    public class Part : ModelObject
    {
        private Component component;

        public Part()
        {
        }

        /// <summary>
        /// Set by Component.AddPart and cleared by RemovePart; assigning it directly does not
        /// register the part with the component.
        /// </summary>
        public Component Component
        {
            get { return component; }
            set { component = value; }
        }

        public string Designator { get; set; }

        public override string Caption => Designator;

        /// <summary>
        /// Component stores parts keyed by this id, so changing it after AddPart makes GetPart and
        /// RemovePart use the new value instead of the stored key.
        /// </summary>
        public int PartId { get; set; }

        public bool Placed { get; set; }

        public bool Selected { get; set; }

        #region Pins

        private readonly List<Pin> pins = new List<Pin>();
        public IEnumerable<Pin> Pins => pins;

        public void AddPin(Pin pin)
        {
            pins.Add(pin);
            pin.Part = this;
        }

        public void RemovePin(Pin pin)
        {
            pins.Remove(pin);
            pin.Part = null;
        }

        #endregion Pins

        #region Implementations

        /// <summary>
        /// Created on the first AddImplementation; until then Implementations yields an empty
        /// sequence, and ClearImplementations empties the list but keeps it.
        /// </summary>
        private List<Implementation> implementations;
        public IEnumerable<Implementation> Implementations => implementations ?? Enumerable.Empty<Implementation>();

        public void AddImplementation(Implementation implementation)
        {
            if (implementations == null)
                implementations = new List<Implementation>();
            implementations.Add(implementation);
        }

        public void RemoveImplementation(Implementation implementation)
        {
            implementations.Remove(implementation);
        }

        public void ClearImplementations()
        {
            implementations?.Clear();
        }

        #endregion Implementations
    }
}
