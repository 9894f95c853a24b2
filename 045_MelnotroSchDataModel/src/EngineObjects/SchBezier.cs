/*
 * Bezier curve stored as a polyline of control points. It keeps every vertex when redundant
 * vertices are cleared, and a hit on the curve selects the whole object, never an individual
 * vertex.
 */
using Melnotro.Sch.DataModel.Objects;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchBezier : SchBasicPolyline, ISch_Bezier, IBezier
    {
        private SchDataBezier DataObject { get; }

        /// <summary>
        /// Falls back to the base container's data object when none is passed, and stays null if
        /// that object is not a bezier.
        /// </summary>
        protected SchBezier(SchDataBezier dataObject) : base(dataObject) =>
            DataObject = dataObject
                ?? ((SchContainer)this).DataObject as SchDataBezier;

        [ExcludeFromCodeCoverage]
        public static SchBezier Create(SchDataBezier dataObject)
        {
            var result = new SchBezier(dataObject);
            result.Init();
            return result;
        }

        /// <summary>
        /// Returning false reports that no vertices were removed, and the control points are left
        /// as they are.
        /// </summary>
        public override bool ClearRedundantVertices() =>
            false;

        public override bool Import_FromUser() =>
            throw new NotImplementedException(GetType().Name + '.' +
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

        /// <summary>
        /// The hit location is not used. The selected vertex index is always reset to 0, so no
        /// single vertex becomes active.
        /// </summary>
        public override void SetSelectionWithHitLocation(bool value, TLocation location)
        {
            SetState_Selection(value);
            SetState_SelectedVertexIndex(0);
        }

        public override TObjectId GetState_ObjectId() =>
            TObjectId.eBezier;
    }
}
