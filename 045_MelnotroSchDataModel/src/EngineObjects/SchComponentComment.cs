namespace Melnotro.Sch.DataModel.EngineObjects
{
    using Rt_Schematic;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.Objects;

    /// <summary>
    /// The comment parameter of a component. Defaults: Color = 0x00800000.
    /// </summary>
    public class SchComponentComment : SchParameter
    {
        protected SchComponentComment(SchDataParameter dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Creates a new instance and runs <see cref="SchGraphicalObject.Init"/>.
        /// </summary>
        public static SchComponentComment Create(SchDataParameter dataObject)
        {
            SchComponentComment comment = new SchComponentComment(dataObject);
            comment.Init();
            return comment;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // Applies the default colour only when not built from a data object, so colours read
            // from saved records survive the reset.
            if (!byDataObject)
            {
                SetState_Color(0x00800000u);
            }
        }
    }
}
