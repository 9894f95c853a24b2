/*
 * Builds and lays out the 3D scene for a whole stackup: one SubStackModel per stack in the
 * document, placed one after another along the Y axis. Rebuild throws away every sub-stack model
 * and creates them again from the current stackup, then calls Update. Update re-derives the
 * overall size, positions and adds or removes the sub-stack children, places the selection box and
 * refreshes captions. The display flags and SelectedSubStack are plain state that takes effect
 * only on the next Update or RebuildSubStack. Callers therefore set flags first and then call one
 * of those methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.LayerStackManager;
using HelixToolkit.Wpf;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Melnotro.LayerStackManager.Component;

namespace Melnotro.LayerStackManager.Visualization
{
    class LayerStackModel : BaseVisualModel
    {
        #region Fields

        /// <summary>
        /// Read again on every access through Stackup, so a replaced stackup is picked up on the
        /// next Rebuild; also handed to each new SubStackModel.
        /// </summary>
        private readonly IStackupDocument stackupDocument = null;
        /// <summary>
        /// A single box, reused across updates; UpdateSelection removes it and adds it back as
        /// needed. A null BackMaterial means its back faces are not drawn.
        /// </summary>
        private BoxVisual3D selectionBox = new BoxVisual3D() { Material = MaterialFactory.GetMaterial("SelectionBox"), BackMaterial = null };
        /// <summary>
        /// Filled by Rebuild in the order of Stackup.Stacks; that order decides where each
        /// sub-stack lands along Y.
        /// </summary>
        private List<SubStackModel> subStackModels = new List<SubStackModel>();

        #endregion

        #region Properties

        public IStackup Stackup
        {
            get { return this.stackupDocument.Stackup; }
        }

        public ILayerStack SelectedSubStack { get; set; }

        /// <summary>
        /// Overall size of what is currently laid out, written only by UpdateSubStackPositions;
        /// UpdateSelection reads Width and Height for the box.
        /// </summary>
        public double Length { get; private set; }
        public double Width { get; private set; }
        public double Height { get; private set; }

        public bool ShowOnlySelectedSubStack { get; set; }
        public bool ShowSpaceBetweenSubStacks { get; set; }
        public bool ShowSpaceBetweenLayers { get; set; }
        public bool ShowSelectionBox { get; set; }
        public bool UseRealLayerHeight { get; set; }
        public bool CreateStraightConductors { get; set; }
        public bool ShowLayerNames { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Selection box, single-sub-stack view and layer names start on; spacing, real layer
        /// height and straight conductors start off.
        /// </summary>
        public LayerStackModel(IStackupDocument stackupDocument)
        {
            this.stackupDocument = stackupDocument;
            this.ShowSelectionBox = true;
            this.ShowOnlySelectedSubStack = true;
            this.ShowLayerNames = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Children and the model list are cleared together so no stale sub-stack stays in the
        /// scene; the new models are only attached as children later, by Update.
        /// </summary>
        public override void Rebuild()
        {
            this.Children.Clear();
            this.subStackModels.Clear();

            foreach (var stack in this.Stackup.Stacks)
            {
                var stackModel = new SubStackModel(this.stackupDocument, stack);
                this.subStackModels.Add(stackModel);

                RebuildSubStack(stackModel);
            }

            Update();
        }

        public void AnimateDrills()
        {
            // Animate drills
            foreach (var subStackModel in this.subStackModels)
            {
                foreach (var drillModel in subStackModel.DrillModels)
                {
                    drillModel.StartRotationAnimation(3, 10.0);
                }
            }
        }

        /// <summary>
        /// Returns the first model whose sub-stack id matches, or null when none does, for example
        /// before Rebuild has run.
        /// </summary>
        private SubStackModel GetSubStackModelById(Guid id)
        {
            return this.subStackModels.Where(s => s.SubStack.Id.Equals(id)).FirstOrDefault();
        }

        /// <summary>
        /// Does nothing if the sub-stack has no model yet, because the overload below returns on
        /// null.
        /// </summary>
        public void RebuildSubStack(ILayerStack subStack)
        {
            RebuildSubStack(GetSubStackModelById(subStack.Id));
        }

        /// <summary>
        /// Copies this model's flags onto the sub-stack before rebuilding it. It does not re-run
        /// the layout, so a size change needs a following Update.
        /// </summary>
        public void RebuildSubStack(SubStackModel subStackModel)
        {
            var stackModel = subStackModel;
            if (stackModel == null)
            {
                return;
            }

            stackModel.LengthToHeightRatio = 1.0;
            stackModel.ShowSpaceBetweenLayers = this.ShowSpaceBetweenLayers;
            stackModel.UseRealLayerHeight = this.UseRealLayerHeight;
            stackModel.CreateStraightConductors = this.CreateStraightConductors;
            stackModel.ShowSubStackName = true;
            stackModel.ShowLayerNames = true;

            stackModel.Rebuild();

            UpdateSubStackCaptionVisibility(stackModel);
        }

        public void Update()
        {
            UpdateSubStackPositions();

            UpdateSelection();

            UpdateSubStackCaptionVisibility();

            UpdateLayerCaptionsText();
        }

        /// <summary>
        /// Sizes come either from the selected sub-stack alone or from all of them. Example with
        /// spacing on: three sub-stacks of total length 30 give a gap of 30 / 3 * 0.1 = 1 and a
        /// length of 30 + 2 = 32.
        /// </summary>
        private void UpdateSubStackPositions()
        {
            double width = 0;
            double length = 0;
            double height = 0;
            double spaceBetweenSubStacks = 0;

            if (this.ShowOnlySelectedSubStack)
            {
                if (SelectedSubStack != null)
                {
                    var subStackModel = GetSubStackModelById(SelectedSubStack.Id);
                    if (subStackModel != null)
                    {
                        width = subStackModel.Width;
                        length = subStackModel.Length;
                        height = subStackModel.Height;
                    }
                }
            }
            else
            {
                CalculateSize(out width, out length, out height);
                if (this.ShowSpaceBetweenSubStacks)
                {
                    var cnt = this.subStackModels.Count();
                    if (cnt > 1)
                    {
                        spaceBetweenSubStacks = length / cnt * 0.1;
                        length += spaceBetweenSubStacks * (cnt - 1);
                    }
                }
            }

            Width = width;
            Length = length;
            Height = height;

            // Starts at the near end so the row is centred on Y = 0. In single mode with nothing
            // selected the sizes stay 0, so y starts at 0 and all sub-stacks are still placed.
            var y = -Length * 0.5;
            foreach (var subStackModel in this.subStackModels)
            {
                // In single mode the others are detached and skipped before y advances, so the
                // selected one alone sits centred at Y = 0.
                if (this.ShowOnlySelectedSubStack &&
                    SelectedSubStack != null && !SelectedSubStack.Id.Equals(subStackModel.SubStack.Id))
                {
                    Children.Remove(subStackModel);
                    continue;
                }

                // Each sub-stack is centred on its own slot along Y and raised by half the overall
                // height.
                subStackModel.Transform = Utils.GetTransform(new Vector3D(0, y + subStackModel.Length * 0.5, Height * 0.5));
                y += subStackModel.Length + spaceBetweenSubStacks;

                // Update can run many times; this check keeps a sub-stack from being added twice.
                if (!Children.Contains(subStackModel))
                {
                    Children.Add(subStackModel);
                }
            }
        }

        private void UpdateSubStackCaptionVisibility()
        {
            foreach (var subStackModel in this.subStackModels)
            {
                UpdateSubStackCaptionVisibility(subStackModel);
            }
        }

        private void UpdateSubStackCaptionVisibility(SubStackModel subStackModel)
        {
            // Captions show only in single-sub-stack view, only with layer names on, and only on
            // the selected sub-stack.
            var showSubStackCaptions = this.ShowLayerNames && this.ShowOnlySelectedSubStack &&
                SelectedSubStack != null && SelectedSubStack.Id.Equals(subStackModel.SubStack.Id);
            subStackModel.MakeLayerCaptionsVisible(showSubStackCaptions);
        }

        public void UpdateLayerCaptionsText()
        {
            foreach (var subStackModel in this.subStackModels)
            {
                subStackModel.UpdateLayerCaptionsText();
            }
        }

        /// <summary>
        /// The row runs along Y, so lengths add up while width and height take the largest value.
        /// An empty list gives all zeros.
        /// </summary>
        private void CalculateSize(out double width, out double length, out double height)
        {
            width = 0;
            length = 0;
            height = 0;
            foreach (var subStackModel in this.subStackModels)
            {
                width = Math.Max(width, subStackModel.Width);
                height = Math.Max(height, subStackModel.Height);
                length += subStackModel.Length;
            }
        }

        /// <summary>
        /// Removing first keeps repeated calls from stacking up boxes.
        /// </summary>
        private void UpdateSelection()
        {
            this.Children.Remove(selectionBox);

            SubStackModel subStackModel = null;
            if (SelectedSubStack != null)
            {
                subStackModel = GetSubStackModelById(SelectedSubStack.Id);
            }

            // A box appears only when several sub-stacks are shown side by side and one of them is
            // selected.
            if (!this.ShowSelectionBox || subStackModel == null ||
                this.ShowOnlySelectedSubStack || this.subStackModels.Count < 2)
            {
                return;
            }

            // 5% larger than the sub-stack, so its faces sit just outside the geometry. Only the Y
            // of the sub-stack's placed origin is used, since all sub-stacks share X and are
            // lifted in Z the same way.
            var scale = 1.05;
            Point3D center = subStackModel.Transform.Transform(new System.Windows.Media.Media3D.Point3D(0, 0, 0));
            selectionBox.Center = new System.Windows.Media.Media3D.Point3D(0, center.Y, 0);
            selectionBox.Length = subStackModel.Length * scale; ;
            selectionBox.Width = this.Width * scale; ;
            selectionBox.Height = this.Height * scale; ;

            this.Children.Add(selectionBox);
        }
        #endregion

    }
}
