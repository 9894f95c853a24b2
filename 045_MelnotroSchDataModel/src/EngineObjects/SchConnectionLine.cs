namespace Melnotro.Sch.DataModel.EngineObjects
{
    using Rt_Schematic;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.Objects;

    /// <summary>
    /// Implements the script-exposed <see cref="SCHInterfaces.IConnectionLine"/>.
    /// A line that adds connection node types for both ends, an "is inferred" state
    /// and a display string.
    /// </summary>
    public class SchConnectionLine : SchLine, Rt_Schematic.ISch_ConnectionLine, Rt_Schematic.ISch_BusEntry
    {
        private bool isInferred;
        private string displayString;
        private TConnectionNodeType connectionTypeStart;
        private TConnectionNodeType connectionTypeEnd;

        protected SchConnectionLine(SchDataConnectionLine dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Creates a new instance and runs <see cref="SchGraphicalObject.Init"/>.
        /// </summary>
        public static SchConnectionLine Create(SchDataConnectionLine dataObject)
        {
            SchConnectionLine connectionLine = new SchConnectionLine(dataObject);
            connectionLine.Init();
            return connectionLine;
        }

        /// <summary>
        /// Resets all four extra fields on every default pass, including ones run for loaded
        /// objects, so any values set before this call are lost.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // by default it is not inferred
            isInferred = false;

            // set label to empty string
            displayString = string.Empty;

            // set connection node types to none to start with
            connectionTypeStart = TConnectionNodeType.CONNECTIONNODETYPE_NONE;

            // set connection node types to none to start with
            connectionTypeEnd = TConnectionNodeType.CONNECTIONNODETYPE_NONE;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eConnectionLine;
        }

        public void SetState_ConnectionType_End(TConnectionNodeType connectionType)
        {
            connectionTypeEnd = connectionType;
        }

        public bool GetState_IsInferred()
        {
            return isInferred;
        }

        public string GetState_DisplayString()
        {
            return displayString;
        }

        public TConnectionNodeType GetState_ConnectionType_Start()
        {
            return connectionTypeStart;
        }

        public TConnectionNodeType GetState_ConnectionType_End()
        {
            return connectionTypeEnd;
        }

        public void SetState_IsInferred(bool value)
        {
            isInferred = value;

            // Also change the line style
            SetState_LineStyle(isInferred ? TLineStyle.eLineStyleInferred : TLineStyle.eLineStyleSmall);
        }

        public void SetState_DisplayString(string value)
        {
            displayString = value;
        }

        public void SetState_ConnectionType_Start(TConnectionNodeType connectionType)
        {
            connectionTypeStart = connectionType;
        }
    }
}
