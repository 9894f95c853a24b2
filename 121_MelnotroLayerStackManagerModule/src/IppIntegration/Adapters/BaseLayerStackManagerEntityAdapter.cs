using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
	/// <inheritdoc />
	/// <summary>
	/// Base Adapter class
	/// </summary>
	public abstract class BaseLayerStackManagerEntityAdapter : ILayerStackManagerEntity
    {
        private readonly ObjectType objectType;

        private IUIService uiservice;

        /// <summary>
        /// Creates a Base Adapter class instance
        /// </summary>
        public BaseLayerStackManagerEntityAdapter(ObjectType objectType)
        {
            // Fixed per adapter and returned unchanged by GetEntityType.
            this.objectType = objectType;
        }

        /// <inheritdoc />
        public ObjectType GetEntityType()
        {
            return objectType;
        }

        protected void Initialize(IStackupDocument stackupDocument, IUndoRecorder recorder, IUIService ui, IMessenger messenger)
        {
            // The cast yields null when the document does not implement IStackupDocumentInternal,
            // and every member that reads StackupDocument must allow for that.
            StackupDocument = stackupDocument as IStackupDocumentInternal;
            Messenger = messenger;
            UndoRecorder = recorder;
            uiservice = ui;
        }

        /// <summary>
        /// Gets the internal stack up document service.
        /// </summary>
        /// <value>
        /// The stack up document.
        /// </value>
        protected IStackupDocumentInternal StackupDocument
        {
            get; private set;
        }

        /// <summary>
        /// Gets the messenger service object.
        /// </summary>
        /// <value>
        /// The messenger.
        /// </value>
        protected IMessenger Messenger
        {
            get; private set;
        }

        /// <summary>
        /// Gets the undo recorder service object.
        /// </summary>
        /// <value>
        /// The undo recorder.
        /// </value>
        protected IUndoRecorder UndoRecorder
        {
            get; private set;
        }

        /// <summary>
        /// Gets the UI service reference.
        /// </summary>
        /// <value>
        /// The UI service.
        /// </value>
        protected IUIService Uiservice
        {
            get { return uiservice; }
            private set { uiservice = value; }
        }

        /// <inheritdoc />
        /// <summary>
        /// Provides @DimPreferences class object that allows to present dimension values at UI.
        /// </summary>
        public DimPreferences DimPreferences
        {
            // Without a document, values are shown as-is with automatic precision, so the UI can
            // still format dimensions.
            get { return StackupDocument?.DimPreferences ?? DimPreferences.CreateAsIsUnitAutoPrecisionPreferences(); }
        }
    }
}
