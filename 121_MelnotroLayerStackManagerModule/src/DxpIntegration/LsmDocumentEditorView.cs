/*
 * Editor view for stackup documents opened as LsmDocument. LsmDocumentEditorViewBase holds all the
 * attach, detach and messaging logic. This class only supplies the WPF content, returning a new
 * Views.LsmDocumentEditorView on each call of CreateView, so each attach gets a fresh view rather
 * than reusing an earlier one.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Services;
using RT_ClientServerInterface;
using Melnotro.Infrastructure.Messaging;
using RT_DXP_Messaging;

using Melnotro.LayerStackManager.Module.Component;
using Melnotro.LayerStackManager.Module.IppIntegration;

using IStackupDocument = Melnotro.LayerStackManager.IStackupDocument; // was: ...Services.IStackupDocument (declared in Melnotro.LayerStackManager)
using Messenger = Melnotro.Infrastructure.Messaging.GalaSoft.GalaSoftMessenger;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public class LsmDocumentEditorView : LsmDocumentEditorViewBase
	{
		public LsmDocumentEditorView(LsmDocumentEditorForm argForm, string argViewName, IServerDocument argOwnerDocument)
			: base(argForm, argViewName, argOwnerDocument)
		{
		}

		protected override System.Windows.UIElement CreateView()
		{
			return new Views.LsmDocumentEditorView();
		}
	}
}
