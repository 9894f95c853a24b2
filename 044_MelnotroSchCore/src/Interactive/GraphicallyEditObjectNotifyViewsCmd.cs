/*
 * Adds view notification around the base object edit. After the base Init, the document's view
 * notifier is told that an interactive object process has begun for the edited object.
 * ApplyToObject and Finish each tell it that the process ended, before their base method runs.
 * Without a current document nothing is sent.
 */
#region

using Melnotro.Sch.Base.Ddt.Json;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.PluginCore;
using RT_InteractiveProcess;
using rt_basic;
using Rt_Schematic;
using SCH.Base;
using SCHInterfaces;
using Advanced;
using Newtonsoft.Json.Linq;
using RT_SchDataModel;
using Basic;
using DXP;
using NLog;
using SCH.PCB;

#endregion

namespace Melnotro.Sch.Core.Interactive
{
    public class GraphicallyEditObjectNotifyViewsCmd : GraphicallyEditObjectCmd
    {
        public GraphicallyEditObjectNotifyViewsCmd(ISCH_GraphicalViewInterface schView,
            IGraphicalObject handleToObject) :
            base(schView, handleToObject)
        {
        }

        public GraphicallyEditObjectNotifyViewsCmd(ISCH_GraphicalViewInterface schView) : base(schView)
        {
        }

        public override void Init()
        {
            base.Init();
            SchDocument?.GetState_ViewNotifier()
                .InteractiveProcessBegin(TInteractiveProcessType.eInteractiveObjectProcess, ObjectHandle);
        }

        protected override void ApplyToObject()
        {
            // Sent before the base apply runs; Finish sends the same end notice.
            SchDocument?.GetState_ViewNotifier()
                .InteractiveProcessEnd(TInteractiveProcessType.eInteractiveObjectProcess, ObjectHandle);
            base.ApplyToObject();
        }

        public override void Finish()
        {
            SchDocument?.GetState_ViewNotifier()
                .InteractiveProcessEnd(TInteractiveProcessType.eInteractiveObjectProcess, ObjectHandle);
            base.Finish();
        }
    }
}
