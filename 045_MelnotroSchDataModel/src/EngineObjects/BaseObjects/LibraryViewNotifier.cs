/*
 * Forwards library-editor view events through the ViewNotifier base class. Each Notify_ method
 * wraps the same call in a lambda typed on ILibraryViewNotifier and hands it to the inherited
 * Notify. The class adds no state of its own, and every argument is captured in the closure
 * unchanged.
 */
using System.Collections.Generic;
using SCHInterfaces;
using Rt_Schematic;
using Melnotro.DotNetSupport.Base;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

using SchComponentListForAddRemove = System.Collections.Generic.List<System.ValueTuple<SCHInterfaces.ISchComponent, SCHInterfaces.DesignatorCollisionRenamePolicy>>;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class LibraryViewNotifier : ViewNotifier, ILibraryViewNotifier
    {
        /// <summary>
        /// The provider delegate goes straight to the base constructor, and every Notify call below
        /// depends on what the base class does with it.
        /// </summary>
        public LibraryViewNotifier(System.Func<IViewNotifier> provider) : base(provider)
        {
        }

        public void Notify_AddComponent(ISchComponent argSchComponent)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_AddComponent(argSchComponent));
        }

        public void Notify_RemoveComponent(ISchComponent argSchComponent)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_RemoveComponent(argSchComponent));
        }

        public void Notify_RemoveCurrentPart(ISchComponent argSchComponent)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_RemoveCurrentPart(argSchComponent));
        }

        public void Notify_RemoveCurrentDisplayMode(ISchComponent argSchComponent)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_RemoveCurrentDisplayMode(argSchComponent));
        }

        /// <summary>
        /// Both library reference strings are forwarded exactly as given, with no check that they
        /// differ or are non-empty.
        /// </summary>
        public void Notify_RenameComponent(string argOldLibReference, string argNewLibReference)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_RenameComponent(argOldLibReference, argNewLibReference));
        }

        /// <summary>
        /// The rectangle is captured by value in the lambda, so later changes to the caller's copy
        /// do not affect what listeners receive.
        /// </summary>
        public void Notify_StoreZoomingInfo(TMyRect argZoomRect)
        {
            Notify((ILibraryViewNotifier n) => n.Notify_StoreZoomingInfo(argZoomRect));
        }

        /// <summary>
        /// Takes no arguments and carries nothing beyond the event itself to each listener.
        /// </summary>
        public void Notify_ClearZoomingInfo()
        {
            Notify((ILibraryViewNotifier n) => n.Notify_ClearZoomingInfo());
        }

        public void Notify_ZoomComponent()
        {
            Notify((ILibraryViewNotifier n) => n.Notify_ZoomComponent());
        }
    }
}
