/*
 * A probe directive placed at a location that holds a list of parameters. Its directive type is
 * fixed to Probe instead of coming from its data, and its orientation is read from probe schematic
 * data when that data is set.
 */
using System.Collections.Generic;
using System.Drawing;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.Core.Design
{
    public class Probe : DirectiveObject
    {
        #region Private fields

        /// <summary>
        /// Starts as an empty list for copies. The main constructor replaces it with the caller's
        /// list.
        /// </summary>
        private readonly List<Parameter> parameters = new List<Parameter>();
        
        #endregion

        #region Public properties

        public new RT_SchDataModel.ISchDataProbe SchData => base.SchData as RT_SchDataModel.ISchDataProbe;

        #endregion
        #region Constructors

        public Probe(Layer2Id id, Point location, List<Parameter> parameters) : base(id, location)
        {
            // Keeps the caller's list object, so later changes to that list show up in this probe.
            this.parameters = parameters;
        }

        public Probe(Probe probe) : base(probe)
        {
            // Copies the entries into this probe's own list, so adding or removing entries on
            // either probe does not affect the other.
            parameters.AddRange(probe.parameters);
        }

        #endregion
        #region Public methods

        public IReadOnlyList<Parameter> GetParameters()
        {
            return parameters;
        }

        /// <summary>
        /// Get DirectiveType, hard coded because of the DirectiveType doesn't contain a Probe directive.
        /// </summary>
        public override Rt_Schematic.TObjectId GetDirectiveType()
        {
            return Rt_Schematic.TObjectId.Probe;
        }

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void SetSchData(RT_SchDataModel.ISchDataGraphicalObject newSchData)
        {
            base.SetSchData(newSchData);
            // SchData is null when the new data is not probe data, and then the orientation stays
            // unchanged.
            if (SchData != null)
            {
                Orientation = SchData.GetOrientation();
            }
        }
        #endregion
    }
}
