/*
 * Blanket object built on a collapsible polygon, where its only own behaviour is the object id
 * reported here.
 */
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using SCHInterfaces;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchBlanket : SchCollapsiblePolygon, ISch_Blanket, ISchBlanket
    {
        private SchDataBlanket DataObject { get; }

        /// <summary>
        /// Uses the passed data object, or the one the base container already holds when null is
        /// passed.
        /// </summary>
        protected SchBlanket(SchDataBlanket dataObject)
            : base(dataObject) => DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataBlanket;

        [ExcludeFromCodeCoverage]
        public static SchBlanket Create(SchDataBlanket dataObject)
        {
            var result = new SchBlanket(dataObject);
            result.Init();
            return result;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eBlanketSch;
    }
}
