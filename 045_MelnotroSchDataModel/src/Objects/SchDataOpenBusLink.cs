/*
 * A Bezier curve that adds input and output port names, copies them along with the visible fields,
 * defaults to a small line width and, unlike the base object, reports that it needs a handle.
 */
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataOpenBusLink : SchDataBezier, ISchDataOpenBusLink
    {
        public SchDataOpenBusLink(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public string GetPortIn()
        {
            return portIn;
        }

        public string GetPortOut()
        {
            return portOut;
        }

        public void SetPortIn(string argValue)
        {
            portIn = argValue;
        }

        public void SetPortOut(string argValue)
        {
            portOut = argValue;
        }

        /// <summary>
        /// Port names are copied after the base Bezier fields; a target that is not an open bus
        /// link receives only those fields.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataOpenBusLink = argDataObject as ISchDataOpenBusLink;
            if (iSchDataOpenBusLink == null)
            {
                return;
            }
            iSchDataOpenBusLink.SetPortIn(portIn);
            iSchDataOpenBusLink.SetPortOut(portOut);
        }

        /// <summary>
        /// The base defaults run first, so the small line width replaces the width they set.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetLineWidth(TSize.eSmallSize);
        }

        public override bool HandleNeeded()
        {
            return true;
        }

        private string portIn;
        private string portOut;
    }
}
