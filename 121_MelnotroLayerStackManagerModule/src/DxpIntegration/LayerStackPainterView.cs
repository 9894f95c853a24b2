/*
 * Shows a layer stackup document read-only inside a LayerStackPainterForm. The host hands the
 * document in through SetState_DocumentToPaint, and the Document setter detaches the old document
 * and attaches the new one. Attaching needs the form's window handle, so HandleCreated retries it
 * and HandleDestroyed undoes it.
 */
using System.Runtime.InteropServices;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.LayerStackManager.Services;
using DXP;
using RT_ClientServerInterface;
using RT_PCB;
using Messenger = Melnotro.Infrastructure.Messaging.GalaSoft.GalaSoftMessenger;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
	public class LayerStackPainterView : ExternalForm, IPCB_LayerStackupDocumentPainterView
	{
		private IStackupDocumentInternal document;
		private IDIContainer documentUIContainer;
		/// <summary>
		/// Meaningful only while documentUIContainer is non-null, which is when the document was
		/// actually attached.
		/// </summary>
		private bool documentWasReadOnly;

		public LayerStackPainterView(LayerStackPainterForm argForm)
			: base(argForm)
		{
			this.PainterForm = argForm;
			this.PainterForm.HandleCreated += this.PainterForm_HandleCreated;
			this.PainterForm.HandleDestroyed += this.PainterForm_HandleDestroyed;
		}

		/// <summary>
		/// Setting Document to null detaches the current document, which disposes its UI container
		/// and restores its read-only mode.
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

		private LayerStackPainterForm PainterForm { get; }

		/// <summary>
		/// Attaches only when a document was set before the handle existed and nothing is hosted
		/// yet, so no second view is created.
		/// </summary>
		private void PainterForm_HandleCreated(object sender, System.EventArgs e)
		{
			if (Document != null && PainterForm.WpfHost.Child == null)
			{
				AttachStackupDocument();
			}
		}

		/// <summary>
		/// The document stays assigned, so when the handle is created again HandleCreated attaches
		/// it anew.
		/// </summary>
		private void PainterForm_HandleDestroyed(object sender, System.EventArgs e)
		{
			if (PainterForm.WpfHost.Child != null)
			{
				DetachStackupDocument();
			}
		}

		#endregion

		private IStackupDocumentInternal Document
		{
			get { return document; }
			// Assigning the same document does nothing. Detach runs before the field changes
			// because DetachStackupDocument restores the read-only mode through Document, which
			// must still be the old one.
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

		private void AttachStackupDocument()
		{
			// Without a handle nothing is built and documentUIContainer stays null, so a later
			// detach leaves the document's mode alone.
			if (!PainterForm.IsHandleCreated)
			{
				return;
			}

			documentUIContainer = UIHelper.CreateDocumentUIContainer(Document, new WindowReference(PainterForm.Handle));

			// The painter only displays the stack. The document is put into read-only mode before
			// the view is created; the document may also be open for editing, so its own mode is
			// given back on detach.
			documentWasReadOnly = Document.IsReadOnly;
			Document.SetReadOnlyMode();

			var view = CreateView();
			UIContainer.SetDIContainer(view, documentUIContainer);
			PainterForm.WpfHost.Child = view;
		}

		private void DetachStackupDocument()
		{
			PainterForm.WpfHost.Child = null;

			// Only an attached document was put into read-only mode.
			if (documentUIContainer != null)
			{
				Document.SetReadOnlyMode(documentWasReadOnly);
			}
			documentUIContainer?.Dispose();
			documentUIContainer = null;
		}

		private System.Windows.UIElement CreateView()
		{
			return new Views.LayerStackPainterView();
		}

		#region IPCB_LayerStackupDocumentPainterView

		void IPCB_LayerStackupDocumentPainterView.SetState_DocumentToPaint([MarshalAs(UnmanagedType.Interface), In] IServerDocument argDocument)
		{
			// A document that is not an LsmDocumentBase gives null, which detaches whatever is
			// currently shown.
			Document = (argDocument as LsmDocumentBase)?.StackupDocument;
		}

		void IPCB_LayerStackupDocumentPainterView.Refresh()
		{
			PainterForm.Refresh();
		}

		#endregion
	}
}
