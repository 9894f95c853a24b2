/*
 * Base editor view that hosts a stackup document's WPF UI in an LsmDocumentEditorForm and keeps
 * the owner server document in step with it. Document changes and form handle events drive attach
 * and detach. Detach tears down, in order, the hosted view, the navigation manager, the
 * per-document UI container and the message subscriptions. It then clears isAttached, so a second
 * detach does nothing. Subclasses pick the WPF content through CreateView.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Services;
using DXP;
using RT_ClientServerInterface;
using Melnotro.Infrastructure.Messaging;
using RT_DXP_Messaging;

using Melnotro.LayerStackManager.Module.Component;
using Melnotro.LayerStackManager.Module.IppIntegration;

using IStackupDocument = Melnotro.LayerStackManager.IStackupDocument; // was: ...Services.IStackupDocument (declared in Melnotro.LayerStackManager)
using Messenger = Melnotro.Infrastructure.Messaging.GalaSoft.GalaSoftMessenger;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public abstract partial class LsmDocumentEditorViewBase : ServerDocumentEditorView
	{
		private IStackupDocumentInternal document;
		private IMessenger messenger;
		private IDIContainer documentUIContainer;
		/// <summary>
		/// Handed in through SetNavigationManager and disposed, then cleared, on the next detach.
		/// </summary>
		private INavigationManager navigationManager;
		/// <summary>
		/// Checked by HandleCreated and DetachStackupDocument; DetachStackupDocument clears it.
		/// </summary>
		private bool isAttached;

		protected abstract System.Windows.UIElement CreateView();

		public LsmDocumentEditorViewBase(LsmDocumentEditorForm argForm, string argViewName, IServerDocument argOwnerDocument)
			: base(argForm, argViewName, argOwnerDocument)
		{
			EditorForm = argForm;
			this.EditorForm.HandleCreated += this.EditorForm_HandleCreated;
			this.EditorForm.HandleDestroyed += this.EditorForm_HandleDestroyed;
		}

		/// <summary>
		/// Setting Document to null runs the detach steps for any attached document.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				Document = null;
			}
		}

		#region ShortDocumentType

		private LsmDocumentEditorForm EditorForm { get; }

		/// <summary>
		/// If the owner's stackup document is already the current one but not attached, for example
		/// after the handle was recreated, it is attached directly, because the setter would see an
		/// equal value and return. Otherwise the setter swaps documents, or only detaches when the
		/// owner has none.
		/// </summary>
		private void EditorForm_HandleCreated(object sender, EventArgs e)
		{
			var stackupDocument = (GetOwnerDocument() as LsmDocumentBase)?.StackupDocument;
			if (stackupDocument != null && stackupDocument == document && !isAttached)
			{
				AttachStackupDocument();
			}
			else
			{
				Document = stackupDocument;
			}
		}

		private void EditorForm_HandleDestroyed(object sender, EventArgs e)
		{
			// A hosted child is taken as the sign that a document is attached; Document stays set
			// so a recreated handle can attach it again.
			if (EditorForm.WpfHost.Child != null)
			{
				DetachStackupDocument();
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the layer stackup document associated with the edited document.
		/// </summary>
		public IStackupDocumentInternal Document
		{
			get { return document; }
			// Detach runs while the old document is still in the field, before the new one is
			// stored.
			set
			{
				if (document == value)
				{
					return;
				}

				if (document != null)
				{
					DetachStackupDocument();
				}

				document = value;

				if (document != null)
				{
					AttachStackupDocument();
				}
			}
		}

		/// <summary>
		/// Null while no document is attached.
		/// </summary>
		public IDIContainer GetDocumentUIContainer()
		{
			return documentUIContainer;
		}

		public void SetNavigationManager(INavigationManager manager)
		{
			navigationManager = manager;
		}

		private void DetachStackupDocument()
		{
			if (!isAttached)
			{
				return;
			}

			// During disposal the form may already be gone, so WpfHost is only touched on a live
			// form.
			if (!EditorForm.IsDisposed)
			{
				EditorForm.WpfHost.Child = null;
			}

			navigationManager?.Dispose();
			navigationManager = null;

			documentUIContainer?.Dispose();
			documentUIContainer = null;

			messenger.Unregister<NotificationMessageBase>(this);
			messenger.Unregister<DocumentDataSourceChangedMessage>(this, true, SetDocumentModified);
			messenger.Unregister<FeaturesToggledMessage>(this, true, FeaturesToggled);
			isAttached = false;
		}

		/// <summary>
		/// The owner's modified flag follows HasChanges; with no document it is set to false.
		/// </summary>
		private void SetDocumentModified(DocumentDataSourceChangedMessage message)
		{
			this.OwnerDocument?.SetModified(document?.HasChanges ?? false);
		}

		/// <summary>
		/// Tracks only newly enabled features, meaning ids in the new set but not the old. With old
		/// {A, B} and new {B, C}, only C is tracked. ToDictionary throws if either set repeats an
		/// Id.
		/// </summary>
		private void FeaturesToggled(FeaturesToggledMessage message)
		{
			var oldFeatureDict = message.OldFeatureSet.ToDictionary(f => f.Id, f => f);
			foreach (var f in message.NewFeatureSet
				.ToDictionary(f => f.Id, f => f)
				.Where(f => !oldFeatureDict.ContainsKey(f.Key))
				.Select(f => f.Value))
			{
				AnalyticsMonitor.TrackFeature("Actions.EnableFeature." + f.DisplayName);
			}
		}

		#region Services API

		/// <summary>
		/// Null when no UI container exists or the resolved service is not an
		/// IPPIntegrationService.
		/// </summary>
		internal IPPIntegrationService GetIntegrationService()
		{
			return documentUIContainer?.Resolve<IIntegrationService>() as IPPIntegrationService;
		}

		private void ConfigureUIContainer(IContainerConfiguration configuration)
		{
			// Registers whatever navigation manager is held when this runs; a later
			// SetNavigationManager does not change that registration.
			configuration.RegisterInstance<INavigationManager>(navigationManager, LifetimePolicy.Singleton);
		}

		#endregion
	}
}
