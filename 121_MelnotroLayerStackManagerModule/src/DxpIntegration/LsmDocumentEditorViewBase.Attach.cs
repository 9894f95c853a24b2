using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Services;
using DXP;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public abstract partial class LsmDocumentEditorViewBase
	{
		/// <summary>
		/// Shows the stack-up document: a document UI container under the module's container
		/// (the document, undo, UI service, command proxy and navigation), the view made in it,
		/// and the messenger registrations that DetachStackupDocument undoes.
		/// </summary>
		private void AttachStackupDocument()
		{
			if (isAttached)
			{
				return;
			}

			var moduleContainer = ((LsmDocumentBase)GetOwnerDocument()).LsmDxpModule.LsmModuleComponent.ComponentContainer;
			var container = moduleContainer.CreateChildContainer();
			navigationManager = navigationManager ?? new NavigationManager();
			var view = CreateView();
			container.Configure(config =>
			{
				config.RegisterInstance<IStackupDocumentInternal>(document, LifetimePolicy.External);
				config.RegisterType<IUndoRedoManager, UndoRedoManager>(LifetimePolicy.Singleton);
				config.RegisterType<IUndoRecorder, UndoRecorder>(LifetimePolicy.Singleton);
				config.RegisterType<ICommandProxyManager, CommandProxyManager>(LifetimePolicy.Singleton);
				config.RegisterInstance<IUIService>(new UIService(container, new WindowReference(view), container.Resolve<IWindowFactory>()), LifetimePolicy.Singleton);
				config.RegisterInstance<IInteractiveProcessFactory>(new InteractiveProcessFactory(container), LifetimePolicy.Singleton);
				ConfigureUIContainer(config);
			});
			documentUIContainer = container;
			messenger = container.Resolve<IMessenger>();

			UIContainer.SetDIContainer(view, container);
			EditorForm.WpfHost.Child = view;

			messenger.Register<NotificationMessageBase>(this, OnNotificationMessage);
			messenger.Register<DocumentDataSourceChangedMessage>(this, true, SetDocumentModified);
			messenger.Register<FeaturesToggledMessage>(this, true, FeaturesToggled);
			isAttached = true;
		}

		/// <summary>The editor's notifications (selection, entity changes) go to the host, for its properties panel.</summary>
		private void OnNotificationMessage(NotificationMessageBase message)
		{
			GlobalVars.Client?.BroadcastNotification(message);
		}
	}
}
