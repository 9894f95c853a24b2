using System;
using Basic;
using Rt_Schematic;
using RT_ClientServerInterface;
using RT_InteractiveProcess;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    /// <summary>
    /// The document's view notifier: forwards each notice to the listener (the host's view
    /// notifier) that the provider returns; nothing is forwarded while notifications are locked or
    /// when there is no listener.
    /// </summary>
    public class ViewNotifier : IViewNotifier, IDisposable
    {
        private readonly Func<IViewNotifier> provider;
        private IViewNotifier listener;
        private int lockCount;

        public ViewNotifier(Func<IViewNotifier> provider)
        {
            this.provider = provider;
        }

        private IViewNotifier Listener => listener ?? (listener = provider?.Invoke());

        protected void Notify<T>(Action<T> action) where T : class
        {
            if (lockCount > 0)
            {
                return;
            }
            if (Listener is T target)
            {
                action(target);
            }
        }

        public void LockNotifications() => lockCount++;

        public void UnLockNotifications()
        {
            if (lockCount > 0)
            {
                lockCount--;
            }
        }

        public void SetOwner(IServerDocument serverDocument) => Listener?.SetOwner(serverDocument);

        public void Notify_BeginUpdate() => Notify((IViewNotifier n) => n.Notify_BeginUpdate());
        public void Notify_EndUpdate() => Notify((IViewNotifier n) => n.Notify_EndUpdate());
        public void Notify_ZoomRedraw() => Notify((IViewNotifier n) => n.Notify_ZoomRedraw());
        public void Notify_FullUpdate() => Notify((IViewNotifier n) => n.Notify_FullUpdate());
        public void Notify_FilterChanging() => Notify((IViewNotifier n) => n.Notify_FilterChanging());
        public void Notify_Export_ToScreen_Show(IGraphicalObject grafObject, TDrawQuality drawQuality, bool allowHandles, bool allowGuideLines) => Notify((IViewNotifier n) => n.Notify_Export_ToScreen_Show(grafObject, drawQuality, allowHandles, allowGuideLines));
        public void Notify_AddGrafObject(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_AddGrafObject(grafObject));
        public void Notify_DeleteGrafObject(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_DeleteGrafObject(grafObject));
        public void Notify_ZoomOnBoundingRectangle(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_ZoomOnBoundingRectangle(grafObject));
        public void Notify_RedrawGrafObject(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_RedrawGrafObject(grafObject));
        public void Notify_Update_ForGrafObject(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_Update_ForGrafObject(grafObject));
        public void Notify_SelectionChanged(IGraphicalObject grafObject) => Notify((IViewNotifier n) => n.Notify_SelectionChanged(grafObject));
        public void Notify_SetStateVirtualWorld(TCoordRect coordRect) => Notify((IViewNotifier n) => n.Notify_SetStateVirtualWorld(coordRect));
        public void Notify_ZoomOnRectangle(TCoordRect coordRect) => Notify((IViewNotifier n) => n.Notify_ZoomOnRectangle(coordRect));
        public void Notify_ZoomOnCursor(TCoordRect coordRect) => Notify((IViewNotifier n) => n.Notify_ZoomOnCursor(coordRect));
        public void Notify_InvalidateRectangle(TCoordRect coordRect) => Notify((IViewNotifier n) => n.Notify_InvalidateRectangle(coordRect));
        public void Notify_BatchFastCrossSelectBegin() => Notify((IViewNotifier n) => n.Notify_BatchFastCrossSelectBegin());
        public void Notify_BatchFastCrossSelectEnd() => Notify((IViewNotifier n) => n.Notify_BatchFastCrossSelectEnd());
        public void Notify_SysBatchFastCrossSelectBegin() => Notify((IViewNotifier n) => n.Notify_SysBatchFastCrossSelectBegin());
        public void Notify_SysBatchFastCrossSelectEnd() => Notify((IViewNotifier n) => n.Notify_SysBatchFastCrossSelectEnd());
        public void Notify_PinChange() => Notify((IViewNotifier n) => n.Notify_PinChange());
        public void Notify_YieldToView() => Notify((IViewNotifier n) => n.Notify_YieldToView());
        public void InteractiveProcessBegin(TInteractiveProcessType processType, object workingObject) => Notify((IViewNotifier n) => n.InteractiveProcessBegin(processType, workingObject));
        public void InteractiveProcessEnd(TInteractiveProcessType processType, object workingObject) => Notify((IViewNotifier n) => n.InteractiveProcessEnd(processType, workingObject));
        public void Notify_UnitsChanged() => Notify((IViewNotifier n) => n.Notify_UnitsChanged());
        public void Notify_SchLibraryCurrentPartChanged() => Notify((IViewNotifier n) => n.Notify_SchLibraryCurrentPartChanged());
        public void PointerProcessBegin() => Notify((IViewNotifier n) => n.PointerProcessBegin());
        public void PointerProcessEnd() => Notify((IViewNotifier n) => n.PointerProcessEnd());
        public void Notify_ScopeChanged() => Notify((IViewNotifier n) => n.Notify_ScopeChanged());
        public void DraggingBegin() => Notify((IViewNotifier n) => n.DraggingBegin());
        public void DraggingEnd() => Notify((IViewNotifier n) => n.DraggingEnd());
        public void Notify_BatchUpdateBegin() => Notify((IViewNotifier n) => n.Notify_BatchUpdateBegin());
        public void Notify_BatchUpdateEnd() => Notify((IViewNotifier n) => n.Notify_BatchUpdateEnd());
        public void Notify_InteractiveProcess(TInteractiveProcessType processType, int notificationCode) => Notify((IViewNotifier n) => n.Notify_InteractiveProcess(processType, notificationCode));
        public void Notify_ShowObjectsProperties(object data, string viewProperties) => Notify((IViewNotifier n) => n.Notify_ShowObjectsProperties(data, viewProperties));

        /// <summary>
        /// Drops the listener; a later notice asks the provider again.
        /// </summary>
        public void Dispose()
        {
            listener = null;
        }
    }
}
