/*
 * A graphical object made of three parts: a label, a rounded background rectangle and a snap-line
 * polyline, each created in the constructor with no owner. Any part can be swapped through its
 * setter. ProcessFieldObjects passes all three parts to the processor after the base handling,
 * with the background first, then the text, then the snap line.
 */
using RT_SchDataModel;
using Rt_Schematic;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Preferences;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataVirtualParameter : SchDataGraphicalObject, ISchDataVirtualParameter
    {
        public SchDataVirtualParameter(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
            // SetDefault is not called on the parts here, so their fields keep whatever their
            // constructors set.
            text = new SchDataLabel(null, TObjectId.eLabel);
            background = new SchDataRoundRectangle(null, TObjectId.eRoundRectangle);
            snapLine = new SchDataPolyline(null, TObjectId.ePolyline);
        }

        public ISchDataLabel GetText()
        {
            return text;
        }

        public void SetText(ISchDataLabel value)
        {
            text = value;
        }

        public ISchDataRoundRectangle GetBackground()
        {
            return background;
        }

        public void SetBackground(ISchDataRoundRectangle value)
        {
            background = value;
        }

        public ISchDataPolyline GetSnapLine()
        {
            return snapLine;
        }

        public void SetSnapLine(ISchDataPolyline value)
        {
            snapLine = value;
        }
        
        /// <summary>
        /// Each part is handed to the processor with the same filter.
        /// </summary>
        public override void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            processor.ProcessObject(background, filter);
            processor.ProcessObject(text, filter);
            processor.ProcessObject(snapLine, filter);
        }
        
        private ISchDataLabel text;
        private ISchDataRoundRectangle background;
        private ISchDataPolyline snapLine;
    }
}
