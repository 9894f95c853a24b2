/*
 * View notification for a changed selection, carrying code 0 and the selected primitives as its
 * data.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Interfaces.Events;
using Rt_SystemDesign;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties
{
    public class SelectionChangedMessage : PropertiesMessageBase, ISelectionChangedMessage
    {
        private readonly IEnumerable<IDrawingPrimitive> drawingPrimitives;

        /// <summary>
        /// This is the only constructor, so Sender stays null unless it is set later.
        /// </summary>
        public SelectionChangedMessage(IEnumerable<IDrawingPrimitive> primitives)
        {
            this.drawingPrimitives = primitives;
        }

        int RT_ClientServerInterface.IViewNotification.GetCode()
        {
            return this.GetNotificationCode();
        }

        public string GetNotificationType()
        {
            return "melnotro.dxp.view";
        }

        public int GetNotificationCode()
        {
            return 0;
        }

        public object GetNotificationData()
        {
            return this.GetPrimitives();
        }

        public IDrawingPrimitive[] GetPrimitives()
        {
            // Each call enumerates the stored sequence again and returns a new array; a null
            // sequence makes ToArray throw.
            return this.drawingPrimitives.ToArray();
        }
    }
}
