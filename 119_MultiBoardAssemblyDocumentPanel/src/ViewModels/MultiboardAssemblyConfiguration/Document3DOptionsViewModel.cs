/*
 * Exposes the 3D display options of a multiboard assembly document as a bindable view model over a
 * repository data object. The shared MEF export takes the repository named
 * "Document3DOptionsRepository" and subscribes itself to the notification publisher.
 * ProjectionType reads from DataObject and writes through the base class Set. A BuildCompleted
 * notification triggers Reload, so the options are read again after a build.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_MBA.Notifications;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using MultiBoardAssembly.DocumentPanel.Services;
using MultiBoardAssembly.DocumentPanel.Properties;
using System.ComponentModel.Composition;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration
{
    [Export(typeof(Document3DOptionsViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class Document3DOptionsViewModel : MultiboardAssemblyRepositoryViewModel<View3DOptionsDataObject, IMultiboardAssemblyRepository<View3DOptionsDataObject>>
        , IMBA_NotificationSubscriber
    {
        /// <summary>
        /// Name of property group
        /// </summary>
        public string Name { get; } = Resources.ViewConfiguration_PropertiesGroupDisplayOptions;

        [ImportingConstructor]
        public Document3DOptionsViewModel(
            IMBA_NotificationPublisher notificationPuslisher,
            [Import("Document3DOptionsRepository")]
            IMultiboardAssemblyRepository<View3DOptionsDataObject> repository, bool autoCommitToRepository = true)
            : base(repository, autoCommitToRepository)
        {
            // The null-conditional call allows construction without a publisher, but then this
            // instance receives no build notifications.
            notificationPuslisher?.Subscribe(this);
        }

        /// <summary>
        /// Projection Type property
        /// </summary>
        public TMBAProjectionType ProjectionType
        {
            get { return DataObject.ProjectionType; }
            set { Set(value, nameof(ProjectionType)); }
        }

        /// <summary>
        /// Load values from repository
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            // ProjectionType reads straight from DataObject, so this notification makes bindings
            // read the reloaded value.
            OnPropertyChanged(nameof(ProjectionType));
        }

        public void ReceiveNotification(
            [MarshalAs(UnmanagedType.Interface), In] IMBA_Notification argNotification)
        {
            if (argNotification.GetKind() == TMBA_NotificationKind.BuildCompleted)
            {
                Reload();
            }
        }
    }
}
