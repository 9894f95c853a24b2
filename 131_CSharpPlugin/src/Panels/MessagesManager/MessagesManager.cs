using System.Globalization;
using CSharpPlugin.Parts.Collisions;
using CSharpPlugin.Parts.Distance;

namespace CSharpPlugin.Panels.MessagesManager
{
    /// <summary>
    /// Writes collisions and measured distances to the host's Messages panel; each collision
    /// message zooms the view to the two components when double-clicked
    /// ("MultiBoardAssembly:ZoomToFit" with "Scope=MessagesManager|sas,comp|sas,comp|document").
    /// </summary>
    public static class MessagesManager
    {
        private const string Source = "Multi-board Assembly";

        private static RT_ClientServerInterface.IDXPMessagesManager Messages => DXP.GlobalVars.DXPWorkSpace?.DM_MessagesManager();

        public static void AddCollisionInfo(DocumentViewInstance documentViewInstance, Collision collision)
        {
            var document = documentViewInstance.Document.GetFileName();
            var text = string.Format(CultureInfo.InvariantCulture, "Collision between {0} and {1}",
                ItemCaption(documentViewInstance, collision.ItemA.SuperassemblyUID, collision.ItemA.ComponentUID),
                ItemCaption(documentViewInstance, collision.ItemB.SuperassemblyUID, collision.ItemB.ComponentUID));
            var parameters = "Scope=MessagesManager|" + collision.ItemA.SuperassemblyUID + "," + collision.ItemA.ComponentUID
                + "|" + collision.ItemB.SuperassemblyUID + "," + collision.ItemB.ComponentUID + "|" + document;
            Messages?.AddMessage3("Collision", text, Source, document, Consts.ServerName + ":ZoomToFit", parameters, 0, false);
        }

        public static void AddDistanceInfo(DocumentViewInstance documentViewInstance, MeasureDistanceResult result)
        {
            var text = string.Format(CultureInfo.InvariantCulture, "Distance between {0} and {1}: {2}",
                ItemCaption(documentViewInstance, result.ItemA.SuperassemblyUID, result.ItemA.ComponentUID),
                ItemCaption(documentViewInstance, result.ItemB.SuperassemblyUID, result.ItemB.ComponentUID), result.Distance);
            Messages?.AddMessage3("Distance", text, Source, documentViewInstance.Document.GetFileName(), string.Empty, string.Empty, 0, false);
        }

        /// <summary>The host's panel is cleared as a whole.</summary>
        public static void ClearCollisionsInfo()
        {
            Messages?.ClearMessages();
        }

        public static void ClearDistancesInfo(DocumentViewInstance documentViewInstance)
        {
            Messages?.ClearMessages();
        }

        private static string ItemCaption(DocumentViewInstance documentViewInstance, int superassemblyUID, int componentUID)
        {
            var part = documentViewInstance.Document.FindPart(superassemblyUID);
            var partName = part == null ? superassemblyUID.ToString(CultureInfo.InvariantCulture) : part.Title ?? part.DesignFileName;
            return componentUID < 0 ? partName : partName + " / " + componentUID.ToString(CultureInfo.InvariantCulture);
        }
    }
}
