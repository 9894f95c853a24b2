/*
 * Stores a directive's text in a private field instead of passing it through the base class. The
 * text starts empty in SetState_Default and can be set directly or from a parameter dictionary,
 * where the "S" entry is routed to SetState_Text.
 */
namespace Melnotro.Sch.DataModel.EngineObjects
{
    using Rt_Schematic;
    using System.Collections.Generic;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.Objects;

    /// <summary>
    /// Implements the script-exposed <see cref="SCHInterfaces.IDirective"/>.
    /// A directive holding a text string.
    /// </summary>
    public class SchDirective : SchGraphicalObject, Rt_Schematic.ISch_Directive
    {
        private string text;

        protected SchDirective(SchDataDirective dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public static SchDirective Create(SchDataDirective dataObject)
        {
            return new SchDirective(dataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | runs both the base processing and the "S" lookup every time.
            // The result is true if either of them reports true.
            return base.SetFromParameters(parameters) | ParameterUtils.Process(parameters, "S", SetState_Text);
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // The default text is empty, never null, until SetState_Text assigns a value.
            text = string.Empty;
        }

        public override void SetState_Text(string text)
        {
            this.text = text;
        }

        public override string GetState_Text()
        {
            return this.text;
        }
    }
}
