namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using MELMELIA.NetClasses;

    using ProtoBuf;

    /// <summary>
    /// Serialized by reference so cells shared between pins stay a single object. The RTOutputCell
    /// subtype is tagged 100.
    /// </summary>
    [ProtoContractAttribute(AsReferenceDefault = true)]
    [ProtoInclude(100, typeof(RTOutputCell))]
    public class RTCell
    {
        [ProtoMember(1, AsReference = true)]
        private readonly List<RTPin> m_controlledPins = new List<RTPin>();

        [ProtoMember(2)]
        public readonly RTComponent Component;

        [ProtoMember(3)]
        public readonly int Index;

        [ProtoMember(4)]
        public readonly NCCellFunction Function;

        [ProtoMember(5)]
        public readonly SafeValue SafeValue;

        /// <summary>
        /// Not serialized. Set to -1 on construction and again after deserialization.
        /// </summary>
        [ProtoIgnore]
        public  int ControlDisabled;
        [ProtoIgnore]
        public  int ControlEnabled;
        [ProtoIgnore]
        public int ControlLast;
        /// <summary>
        /// The control cell value to set to disable this cell.
        /// This can be null if the control cell cannot be set to both true and false
        /// as this pin and the other controlled pins require it to be on and off respectively.
        /// </summary>
        [ProtoIgnore]
        private bool? m_controlCellDisableValue;


        public ReadOnlyCollection<RTPin> ControlledPins
        {
            get
            {
                return this.m_controlledPins.AsReadOnly();
            }
        }

        /// <summary>
        /// True when this control cell drives more than one pin.
        /// </summary>
        public bool IsCommonControl
        {
            get
            {
                return this.m_controlledPins.Count > 1;
            }
        }

        /// <summary>
        /// Get the value to set the control cell to to disable the cell given this cell.
        /// This takes into account the other pins controlled by the control cell so
        /// it may be null if the value has been swapped during a run.
        /// If the control cell is common to more than one pin the disable value is for
        /// this pin alone so the control cell may not get set to this value when scanned.
        /// </summary>
        public bool? ControlCellDisableValue
        {
            get
            {
                this.CalculateControlCellDisableValue();
                return this.m_controlCellDisableValue;
            }
        }

        protected RTCell()
        {
        }

        public RTCell(NCCell ncCell, RTComponent component)
        {
            Component = component;
            Index = ncCell.Index;
            Function = ncCell.Function;
            SafeValue = ncCell.SafeValue;

            ControlDisabled = -1;
            ControlEnabled = -1;
        }

        [ProtoAfterDeserialization]
        private void OnDeserialize()
        {
            // Ignored fields are not restored by protobuf-net, so they are set back to -1 here.
            ControlDisabled = -1;
            ControlEnabled = -1;
        }

        internal void AddControlledPin(RTPin pin)
        {
            this.m_controlledPins.Add( pin );
        }

        internal void RemoveControlledPin(RTPin pin)
        {
            this.m_controlledPins.Remove( pin );
        }

        /// <summary>
        /// The result is cached after the first call. A null result, meaning the pins need opposite
        /// values, is not cached and is worked out again on every call.
        /// </summary>
        private void CalculateControlCellDisableValue()
        {
            if (this.m_controlCellDisableValue.HasValue)
            {
                return;
            }

            bool disableTrue = false;
            bool disableFalse = false;

            foreach (RTPin pin in this.m_controlledPins)
            {
                if (pin.ScanCellO.DisableValue)
                {
                    disableTrue = true;
                }
                else
                {
                    disableFalse = true;
                }
            }

            // For example, one pin that disables on true and one that disables on false leave no
            // single disable value, so the result is null.
            if (disableTrue && disableFalse)
            {
                this.m_controlCellDisableValue = null;
            }
            else if (disableTrue)
            {
                this.m_controlCellDisableValue = true;
            }
            else
            {
                // This branch also covers a cell with no controlled pins, which gives false.
                this.m_controlCellDisableValue = false;
            }
        }
    }
}
