using RT_ClientServerInterface;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.Utils.RecordReplayTool
{
    public static class RecordReplayToolUtils
    {
        /// <summary>
        /// Return a string which identifies this object but does not make us very
        /// vulnerable to moving objects around, or other changes that do not invalidate
        /// the parameter value.
        /// </summary>
        public static string GetIdentifyingStringForGraphicalObject(SCHInterfaces.IGraphicalObject graphicalObject)
        {
            if (graphicalObject == null)
            {
                // A null object is recorded as the fixed marker "NIL" rather than a JSON record.
                return "NIL";
            }
            JsonDataObject dataObj = GetDataObjectForGraphicalObject(graphicalObject);
            var dataString =  dataObj.ToString();
            return dataString;
        }

        /// <summary>
        /// Return a data object which identifies this object but does not make us very
        /// vulnerable to moving objects around, or other changes that do not invalidate
        /// the parameter value.
        /// </summary>
        public static JsonDataObject GetDataObjectForGraphicalObject(SCHInterfaces.IGraphicalObject graphicalObject)
        {
            Basic.TCoordRect boundingRect = graphicalObject.GetState_OwnBoundingRectangle();
            var jsonDataObject = new JsonDataObject();
            int x1 = boundingRect.x1;
            int x2 = boundingRect.x2;
            int y1 = boundingRect.y1;
            int y2 = boundingRect.y2;
            // Rectangle corners may arrive in either order; swapping normalizes them so the same
            // object gives the same record however it was drawn.
            if (x2 < x1)
            {
                GeometryUtils.CoordSwap(ref x2, ref x1);
            }
            if (y2 < y1)
            {
                GeometryUtils.CoordSwap(ref y2, ref y1);
            }
            jsonDataObject.Type = (int)graphicalObject.GetState_ObjectId();
            jsonDataObject.UniqueId = graphicalObject.GetState_UniqueId();
            jsonDataObject.LowX = x1;
            jsonDataObject.HighX = x2;
            jsonDataObject.LowY = y1;
            jsonDataObject.HighY = y2;
            // Hash is always written as an empty string here.
            jsonDataObject.Hash = string.Empty;
            return jsonDataObject;
        }

        public static void AddRecord(string keyValue, SCHInterfaces.IGraphicalObject graphicalObject)
        {
            IMacroManager macroManager = DXP.GlobalVars.Client?.GetMacroManager();
            // Records are added only while the macro manager is playing or recording; with no
            // client or manager this does nothing.
            if (macroManager == null || macroManager.GetState() != TMacroManagerState.mmePlayingOrRecording)
            {
                return;
            }
            // The record is filed under "SCH" together with the caller's key.
            macroManager.AddRecord("SCH", keyValue, GetIdentifyingStringForGraphicalObject(graphicalObject));
        }
    }
}
