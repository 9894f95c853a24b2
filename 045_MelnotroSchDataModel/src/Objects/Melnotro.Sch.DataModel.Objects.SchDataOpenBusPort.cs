/*
 * Stores the attributes of a port drawn on a graphical object: placement (position, side), type,
 * text (caption, prefix, hasText), numbering (index, number, linkId), address and data widths, and
 * several flags. CopyFieldsTo copies all eighteen fields to another ISchDataOpenBusPort after the
 * base fields. SetDefault resets only seven of them; the rest keep their current values, which on
 * a new instance are 0, false or null.
 */
using RT_SchDataModel;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataOpenBusPort : SchDataGraphicalObject, ISchDataOpenBusPort, ISchDataGraphicalObject,
        ISchDataContainer, ISchDataObject
    {
        /// <summary>
        /// Not reset by SetDefault; 0 on a new instance.
        /// </summary>
        private int addrBase;

        private int addrDecodeWidth;

        private int addrMode;

        private int addrWidth;

        private string caption;

        private int dataWidth;

        private bool hasInputData;

        private bool hasOutputData;

        private bool hasSelectLines;

        private bool hasText;

        private int index;

        /// <summary>
        /// Not reset by SetDefault, so it stays null on a new instance until SetLinkId or
        /// CopyFieldsTo assigns it.
        /// </summary>
        private string linkId;

        private int number;

        private TOpenBusPortType portType;

        /// <summary>
        /// Stored as a float, unlike the integer fields; SetDefault sets it to 0.
        /// </summary>
        private float position;

        /// <summary>
        /// Like linkId, left null by SetDefault until assigned.
        /// </summary>
        private string prefix;

        private TOpenBusPortSide side;

        private bool zeroDelay;

        /// <summary>
        /// Assigns no fields; values come from SetDefault, CopyFieldsTo or the setters.
        /// </summary>
        public SchDataOpenBusPort(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public int GetAddrBase()
        {
            return this.addrBase;
        }

        public int GetAddrDecodeWidth()
        {
            return this.addrDecodeWidth;
        }

        public int GetAddrMode()
        {
            return this.addrMode;
        }

        public int GetAddrWidth()
        {
            return this.addrWidth;
        }

        public string GetCaption()
        {
            return this.caption;
        }

        public int GetDataWidth()
        {
            return this.dataWidth;
        }

        public bool GetHasInputData()
        {
            return this.hasInputData;
        }

        public bool GetHasOutputData()
        {
            return this.hasOutputData;
        }

        public bool GetHasSelectLines()
        {
            return this.hasSelectLines;
        }

        public bool GetHasText()
        {
            return this.hasText;
        }

        public int GetIndex()
        {
            return this.index;
        }

        public string GetLinkId()
        {
            return this.linkId;
        }

        public int GetNumber()
        {
            return this.number;
        }

        public TOpenBusPortType GetPortType()
        {
            return this.portType;
        }

        public float GetPosition()
        {
            return this.position;
        }

        public string GetPrefix()
        {
            return this.prefix;
        }

        public TOpenBusPortSide GetSide()
        {
            return this.side;
        }

        public bool GetZeroDelay()
        {
            return this.zeroDelay;
        }

        public void SetAddrBase(int argValue)
        {
            this.addrBase = argValue;
        }

        public void SetAddrDecodeWidth(int argValue)
        {
            this.addrDecodeWidth = argValue;
        }

        public void SetAddrMode(int argValue)
        {
            this.addrMode = argValue;
        }

        public void SetAddrWidth(int argValue)
        {
            this.addrWidth = argValue;
        }

        public void SetCaption(string argValue)
        {
            this.caption = argValue;
        }

        public void SetDataWidth(int argValue)
        {
            this.dataWidth = argValue;
        }

        public void SetHasInputData(bool argValue)
        {
            this.hasInputData = argValue;
        }

        public void SetHasOutputData(bool argValue)
        {
            this.hasOutputData = argValue;
        }

        public void SetHasSelectLines(bool argValue)
        {
            this.hasSelectLines = argValue;
        }

        public void SetHasText(bool argValue)
        {
            this.hasText = argValue;
        }

        public void SetIndex(int argValue)
        {
            this.index = argValue;
        }

        public void SetLinkId(string argValue)
        {
            this.linkId = argValue;
        }

        public void SetNumber(int argValue)
        {
            this.number = argValue;
        }

        public void SetPortType(TOpenBusPortType argValue)
        {
            this.portType = argValue;
        }

        public void SetPosition(float argValue)
        {
            this.position = argValue;
        }

        public void SetPrefix(string argValue)
        {
            this.prefix = argValue;
        }

        public void SetSide(TOpenBusPortSide argValue)
        {
            this.side = argValue;
        }

        public void SetZeroDelay(bool argValue)
        {
            this.zeroDelay = argValue;
        }

        /// <summary>
        /// Copies every field of this class to the destination; when the destination is not an
        /// open-bus port, only the base class fields are copied.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataOpenBusPort schDataOpenBusPort))
            {
                return;
            }

            schDataOpenBusPort.SetPosition(this.position);
            schDataOpenBusPort.SetSide(this.side);
            schDataOpenBusPort.SetPortType(this.portType);
            schDataOpenBusPort.SetCaption(this.caption);
            schDataOpenBusPort.SetHasText(this.hasText);
            schDataOpenBusPort.SetIndex(this.index);
            schDataOpenBusPort.SetLinkId(this.linkId);
            schDataOpenBusPort.SetNumber(this.number);
            schDataOpenBusPort.SetPrefix(this.prefix);
            schDataOpenBusPort.SetAddrWidth(this.addrWidth);
            schDataOpenBusPort.SetDataWidth(this.dataWidth);
            schDataOpenBusPort.SetAddrBase(this.addrBase);
            schDataOpenBusPort.SetAddrMode(this.addrMode);
            schDataOpenBusPort.SetAddrDecodeWidth(this.addrDecodeWidth);
            schDataOpenBusPort.SetZeroDelay(this.zeroDelay);
            schDataOpenBusPort.SetHasSelectLines(this.hasSelectLines);
            schDataOpenBusPort.SetHasOutputData(this.hasOutputData);
            schDataOpenBusPort.SetHasInputData(this.hasInputData);
        }

        /// <summary>
        /// Sets the top side, input type, no text, an empty caption, index 0, position 0 and an
        /// address width of 32; address base, mode and decode width, data width, number, link id,
        /// prefix and the select, input, output and zero-delay flags keep their values.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.position = 0f;
            this.side = TOpenBusPortSide.eOpenBusPortSide_Top;
            this.portType = TOpenBusPortType.eOpenBusPortType_Input;
            this.hasText = false;
            this.caption = string.Empty;
            this.index = 0;
            this.addrWidth = 32;
        }

        /// <summary>
        /// Reporting true makes owning containers create a handle for this object.
        /// </summary>
        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
