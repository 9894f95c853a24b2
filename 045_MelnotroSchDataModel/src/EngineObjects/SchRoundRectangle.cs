/*
 * Extends the rectangle wrapper with X and Y corner radii, which it stores in a round-rectangle
 * data object. Everything else, including the line style field and the geometry transforms, comes
 * from the rectangle base. Hashing and parameter parsing append the two radius keys after the base
 * class's fields.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Represents a (filled) rectangle object with rounded corners in the schematic editor.
    /// </summary>
    public class SchRoundRectangle : SchRectangle, ISch_RoundRectangle
    {
        /// <summary>
        /// Hides the base's private property with the round-rectangle type; both refer to the
        /// object passed to the constructor when it is not null.
        /// </summary>
        private new SchDataRoundRectangle DataObject { get; }

        protected SchRoundRectangle(SchDataRoundRectangle dataObject) : base(dataObject)
        {
            // When null is passed, takes the container's existing data object and casts it to the
            // round-rectangle type.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataRoundRectangle;
        }

        public static SchRoundRectangle Create(SchDataRoundRectangle dataObject)
        {
            var roundRect = new SchRoundRectangle(dataObject);
            // Init comes from SchRectangle, so a round rectangle also starts with a solid line
            // style.
            roundRect.Init();
            return roundRect;
        }

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            // Appended after the base fields and named to match the keys parsed in
            // SetFromParameters.
            this.AddFieldToHash(parameters, "CornerXRadius", DataObject.GetCornerXRadius());
            this.AddFieldToHash(parameters, "CornerYRadius", DataObject.GetCornerYRadius());
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eRoundRectangle;
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // Uses | so the radius keys are still processed when the base already reports a
            // change.
            return base.SetFromParameters(parameters) |
                   ParameterUtils.Process<int>(parameters, "CornerXRadius", DataObject.SetCornerXRadius) |
                   ParameterUtils.Process<int>(parameters, "CornerYRadius", DataObject.SetCornerYRadius);
        }

        #region Methods

        public void SetState_CornerXRadius(int distance)
        {
            DataObject.SetCornerXRadius(distance);
        }

        public void SetState_CornerYRadius(int distance)
        {
            DataObject.SetCornerYRadius(distance);
        }

        public int GetState_CornerXRadius()
        {
            return DataObject.GetCornerXRadius();
        }

        public int GetState_CornerYRadius()
        {
            return DataObject.GetCornerYRadius();
        }

        #endregion
    }
}
