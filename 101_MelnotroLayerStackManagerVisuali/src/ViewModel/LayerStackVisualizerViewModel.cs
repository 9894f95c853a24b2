/*
 * Drives an ILayerStackVisualizer from document messages and from bound display options. While
 * subscribed, stack, layer and via span messages are matched to a sub-stack of the current
 * document. Matches lead to a full rebuild, a sub-stack rebuild or a plain update. Option setters
 * write straight through to the visualizer and then rebuild or update it, sometimes refitting the
 * camera. The window's close calls OnWindowClosed, which removes every handler registered here.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Messaging;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.Visualization.UI.ViewModel
{
    public class LayerStackVisualizerViewModel : DocumentViewModelBase
    {
        public readonly ILayerStackVisualizer LayerStackVisualizer;

        public LayerStackVisualizerViewModel(IDIContainer documentUIContainer, ILayerStackVisualizer layerStackVisualizer)
            : base(documentUIContainer)
        {
            LayerStackVisualizer = layerStackVisualizer;
        }

        public void OnWindowClosed()
        {
            UnsubscribeMessenger();
        }

        public void OnViewLoaded()
        {
            // The geometry is rebuilt before UpdateCamera so the camera is fitted to the current
            // scene.
            LayerStackVisualizer.Rebuild();
            LayerStackVisualizer.UpdateCamera();
        }

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            // Each of these six registrations has a matching Unregister in UnsubscribeMessenger,
            // so after the window closes no handler keeps reaching the visualizer.
            Messenger.Register<LayerStackManager.UI.Messages.SelectedStackChangedMessage>(this, OnSelectedSubstackChangedMessage);
            Messenger.Register<LayerChangedMessage>(this, OnSublayerChangedMessage);
            Messenger.Register<ViaSpanCollectionChangedMessage>(this, OnViaSpanCollectionChangedMessage);
            Messenger.Register<ViaSpanChangedMessage>(this, OnViaSpanChangedMessage);
            Messenger.Register<LayerCollectionChangedMessage>(this, OnLayerCollectionChangedMessage);
            Messenger.Register<LayerStackCollectionChangedMessage>(this, OnSubstackCollectionChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<LayerStackManager.UI.Messages.SelectedStackChangedMessage>(this, OnSelectedSubstackChangedMessage);
            Messenger.Unregister<LayerChangedMessage>(this, OnSublayerChangedMessage);
            Messenger.Unregister<ViaSpanCollectionChangedMessage>(this, OnViaSpanCollectionChangedMessage);
            Messenger.Unregister<ViaSpanChangedMessage>(this, OnViaSpanChangedMessage);
            Messenger.Unregister<LayerCollectionChangedMessage>(this, OnLayerCollectionChangedMessage);
            Messenger.Unregister<LayerStackCollectionChangedMessage>(this, OnSubstackCollectionChangedMessage);
        }

        /// <summary>
        /// Returns null for a null id or an id that is not a key in the document's stack
        /// dictionary. Every caller treats null as "ignore the message".
        /// </summary>
        private ILayerStack GetSubstackById(Guid? id)
        {
            if (id.HasValue && Document.Stackup.Stacks.Dictionary.ContainsKey(id.Value))
            {
                return Document.Stackup.Stacks.Dictionary[id.Value];
            }

            return null;
        }

        private void OnSelectedSubstackChangedMessage(LayerStackManager.UI.Messages.SelectedStackChangedMessage message)
        {
            var substack = GetSubstackById(message.SelectedStackId);
            if (substack != null)
            {
                // A re-selection of the sub-stack already shown is skipped. For example, two
                // messages carrying the same id cause one Update, not two.
                if (LayerStackVisualizer.SelectedSubStack == null || (!substack.Id.Equals(LayerStackVisualizer.SelectedSubStack.Id)))
                {
                    LayerStackVisualizer.SelectedSubStack = substack;
                    LayerStackVisualizer.Update();
                }
            }
        }

        private void OnSublayerChangedMessage(LayerChangedMessage message)
        {
            // Only the sub-stack that owns the changed layer is rebuilt, using the StackId part of
            // the layer id.
            var substack = GetSubstackById(message.LayerId.StackId);
            if (substack != null)
            {
                LayerStackVisualizer.RebuildSubStack(substack);
            }
        }

        private void OnViaSpanCollectionChangedMessage(ViaSpanCollectionChangedMessage message)
        {
            var substack = GetSubstackById(message.StackId);
            if (substack != null)
            {
                 // A change to the via span collection of one stack rebuilds just that stack.
                 LayerStackVisualizer.RebuildSubStack(substack);
            }
        }

        private void OnViaSpanChangedMessage(ViaSpanChangedMessage message)
        {
            var substack = GetSubstackById(message.ViaSpanId.StackId);
            if (substack != null)
            {
                LayerStackVisualizer.RebuildSubStack(substack);
            }
        }

        private void OnLayerCollectionChangedMessage(LayerCollectionChangedMessage message)
        {
            // Adding or removing layers can affect the whole stackup, so everything is rebuilt
            // rather than one sub-stack.
            LayerStackVisualizer.Rebuild();
        }

        private void OnSubstackCollectionChangedMessage(LayerStackCollectionChangedMessage message)
        {
            LayerStackVisualizer.Rebuild();
        }

        public bool ShowRealLayerHeight
        {
            get { return LayerStackVisualizer.ShowRealLayerThickness; }
            set
            {
                LayerStackVisualizer.ShowRealLayerThickness = value;
                // Changing thickness scaling changes geometry sizes, so the scene is rebuilt and
                // the camera refitted to the new extent.
                LayerStackVisualizer.Rebuild();
                LayerStackVisualizer.UpdateCamera();
            }
        }

        public bool ShowSpaceBetweenLayers
        {
            get { return LayerStackVisualizer.ShowSpaceBetweenLayers; }
            set
            {
                LayerStackVisualizer.ShowSpaceBetweenLayers = value;
                LayerStackVisualizer.Rebuild();
                LayerStackVisualizer.UpdateCamera();
            }
        }

        public bool ShowStraightConductors
        {
            get { return LayerStackVisualizer.ShowStraightConductors; }
            set
            {
                LayerStackVisualizer.ShowStraightConductors = value;
                // Conductor shape is rebuilt without refitting the camera, so the current view is
                // kept.
                LayerStackVisualizer.Rebuild();
            }
        }

        public bool ManualCameraControl
        {
            get { return LayerStackVisualizer.ManualCameraControl; }
            set
            {
                // Stored only; nothing is rebuilt or updated here.
                LayerStackVisualizer.ManualCameraControl = value;
            }
        }

        public bool ShowIn3D
        {
            get { return LayerStackVisualizer.ShowIn3D; }
            set
            {
                LayerStackVisualizer.ShowIn3D = value;
                // Among these options only ShowIn3D raises PropertyChanged after writing through.
                OnPropertyChanged("ShowIn3D");
            }
        }

        public bool IsCameraOrthographic
        {
            get { return LayerStackVisualizer.IsCameraOrthographic; }
            set
            {
                LayerStackVisualizer.IsCameraOrthographic = value;
            }
        }

        public bool ShowFullStack
        {
            // Inverted view of ShowOnlySelectedSubStack: ShowFullStack true stores false, and
            // false stores true.
            get { return !LayerStackVisualizer.ShowOnlySelectedSubStack; }
            set
            {
                LayerStackVisualizer.ShowOnlySelectedSubStack = !value;
                // Update is used rather than Rebuild, and the camera is refitted because the
                // visible extent changes between one sub-stack and the whole stack.
                LayerStackVisualizer.Update();
                LayerStackVisualizer.UpdateCamera();
            }
        }

        public bool ShowLayerNames
        {
            get { return LayerStackVisualizer.ShowLayerNames; }
            set
            {
                LayerStackVisualizer.ShowLayerNames = value;
                // Names are toggled with Update and a camera refit, without a full geometry
                // rebuild.
                LayerStackVisualizer.Update();
                LayerStackVisualizer.UpdateCamera();
            }
        }
    }
}
