/*
 * Models a rectangular link object that holds a file name, a collapsed flag and a comment
 * parameter. It builds on the entry-container chain, so it also inherits line width, group size
 * and parameter behaviour. Field visits, copies and defaults each run the base class first and
 * then add this level's members; SetDefault then overrides the text and area colours chosen
 * further down the chain.
 */
using System;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataRTFLink : SchDataRectangularEntryContainer, ISchDataRTFLink
    {
        /// <summary>
        /// The comment parameter is created with no owner, so GetComment returns an object from
        /// construction on, unless SetComment is later given null.
        /// </summary>
        public SchDataRTFLink(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            comment = new SchDataParameter(null, TObjectId.SCH_NAMECOMMENT);
        }

        public Boolean GetCollapsed()
        {
            return collapsed;
        }

        public ISchDataParameter GetComment()
        {
            return comment;
        }

        public String GetRTFFileName()
        {
            return rtfFileName;
        }

        public void SetCollapsed(Boolean argValue)
        {
            collapsed = argValue;
        }

        public void SetComment(ISchDataParameter argValue)
        {
            comment = argValue;
        }

        public void SetRTFFileName(String argValue)
        {
            rtfFileName = argValue;
        }
        
        public override void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            // The comment is visited after all inherited field objects, so processors meet it
            // last.
            processor.ProcessObject(comment, filter);
        }

        private bool collapsed;
        private ISchDataParameter comment;

        private String rtfFileName;

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            ISchDataRTFLink target = argDataObject as ISchDataRTFLink;
            if (target == null)
            {
                return;
            }
            
            // Only the file name and collapsed flag are passed on; the target keeps its own
            // comment object.
            target.SetRTFFileName(rtfFileName);
            target.SetCollapsed(collapsed);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            
            rtfFileName = string.Empty;
            collapsed = false;
            SetColor(SchDataColorPreferences.Instance.GetText());
            SetAreaColor(SchDataColorPreferences.Instance.GetSheetArea());
        }
    }
}
