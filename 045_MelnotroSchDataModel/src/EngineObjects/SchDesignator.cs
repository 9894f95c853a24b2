/*
 * Models a component's designator as a string parameter whose shown text is worked out on demand
 * rather than stored. Create builds the object and runs Init, which always sets the string
 * parameter type and, for objects not built from a data object, also sets the name and read-only
 * state. SetState_Default applies the default colour under the same condition.
 * GetState_DisplayString tries the override string, then the current container component, then the
 * original container component, and finally falls back to the raw text. The physical designator is
 * a separate field that starts empty and has no effect on the display string.
 */
namespace Melnotro.Sch.DataModel.EngineObjects
{
    using Rt_Schematic;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.Objects;

    /// <summary>
    /// Implements the script-exposed <see cref="SCHInterfaces.IDesignator"/>.
    /// The special Designator parameter (Designator property). Exposes OverrideDisplayString,
    /// PhysicalDesignator, and the computed DisplayString. Defaults: Color = 0x00800000,
    /// Name = "Designator", ReadOnlyState = PROPERTY.
    /// </summary>
    public class SchDesignator : SchParameter, Rt_Schematic.ISch_Designator, SCHInterfaces.IDesignator
    {
        public SchDataDesignator DataObject => GetDataObject() as SchDataDesignator;
        private string physicalDesignator = string.Empty;

        protected SchDesignator(SchDataDesignator dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Creates a new instance and runs <see cref="SchGraphicalObject.Init"/>.
        /// </summary>
        public static SchDesignator Create(SchDataDesignator dataObject)
        {
            SchDesignator designator = new SchDesignator(dataObject);
            designator.Init();
            return designator;
        }

        protected override void Init()
        {
            base.Init();

            // The string type is set on every instance, including ones built from a data object.
            SetState_ParamType(TParameterType.ePTString);

            // Instances built from a data object keep the name and read-only state they were
            // loaded with.
            if (!CreatedByDataObject)
            {
                SetState_Name("Designator");

                SetState_ReadOnlyState(TParameter_ReadOnlyState.eReadOnlyState_Property);
            }
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eParameter_Designator;
        }

        /// <summary>
        /// Whether the parameter can be edited in a placed component
        /// </summary>
        public override bool IsEditableInPhysicalDocument()
        {
            return true;
        }

        public override string GetState_DisplayString()
        {
            string displayText = GetState_OverrideDisplayString();
            // A null or empty override is ignored, while any non-empty override wins over every
            // other source.
            if (!string.IsNullOrEmpty(displayText))
            {
                return displayText;
            }

            // Inside a component, the text is that component's full part designator for its
            // current part.
            if (GetState_Container() is SchComponent schComponent)
            {
                return schComponent.FullPartDesignator(schComponent.DataObject.GetCurrentPartID());
            }

            // If the container is not a component but the original container is one, the text is
            // calculated from this parameter and that component's current part.
            if (GetState_OriginalContainer() is SchComponent component)
            {
                return component.CalculatePartDesignator(this, component.DataObject.GetCurrentPartID());
            }

            return GetState_Text();
        }

        public string GetState_PhysicalDesignator()
        {
            return physicalDesignator;
        }

        public void SetState_PhysicalDesignator(string value)
        {
            physicalDesignator = value;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // Instances built from a data object keep the colour they carry.
            if (!byDataObject)
            {
                SetState_Color(0x00800000u);
            }
        }

        protected override bool CanHyperlink() => false;
    }
}
