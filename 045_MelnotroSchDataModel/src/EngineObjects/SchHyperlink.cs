/*
 * Hyperlink label whose URL outlives changes to its displayed text.
 */
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes;
using RT_DataModel;
using Rt_Schematic;
using Rt_Util;
using Melnotro.Dxp.Interfaces;
using DXP_DependentFilter;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchHyperlink : SchLabel
    {
        protected SchHyperlink(SchDataHyperlink dataObject) : base(dataObject)
        {
        }

        public static SchHyperlink Create(SchDataHyperlink dataObject)
        {
            SchHyperlink obj = new SchHyperlink(dataObject);
            obj.Init();
            return obj;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eHyperlink;

        /// <summary>
        /// The URL is read before the base text setter runs and written back afterwards, so the URL
        /// held before the text change is the one that remains.
        /// </summary>
        public override void SetState_Text(string text)
        {
            string url = GetState_Url();
            base.SetState_Text(text);
            SetState_Url(url);
        }
    }
}
