/*
 * Builds a WPF 3D scene for one sub-stack of a layer stackup and keeps every generated model in
 * modelList. Rebuild clears the scene, then calls AddLayers, which stacks one box per enabled
 * layer of the master stackup's first stack downward along Z, scaled to DesiredLength, and then
 * pulls the boxes toward a core layer. AddViaSpans then places half-cylinder vias on the
 * conductive layers and registers each via with the layer models it crosses. Captions are added if
 * requested. Finally the models are sorted by opacity and added to Children. Several lookups
 * depend on modelList still being in top-to-bottom insertion order, so they must run before that
 * sort.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.LayerStackManager.Visualization
{
    public class SubStackModel : BaseVisualModel
    {
        #region Data Members

        /// <summary>
        /// Kept so that each ViaModel created in AddViaSpan receives the same document the master
        /// stackup was built from.
        /// </summary>
        private readonly IStackupDocument stackupDocument;

        #endregion

        #region Properties

        /// <summary>
        /// Built once in the constructor. Every layer is checked against it, paired with SubStack's
        /// id, to decide whether that layer is drawn.
        /// </summary>
        public IStackup Stackup { get; private set; }

        /// <summary>
        /// The first stack of the master stackup, or null if it has none, in which case Rebuild
        /// draws nothing. Its layer list sets the geometry, including layers that are disabled for
        /// this sub-stack.
        /// </summary>
        public ILayerStack DefaultStack { get; private set; }
        public ILayerStack SubStack { get; }
        /// <summary>
        /// Set by AddLayers. Length equals DesiredLength times LengthToHeightRatio, for example 100
        /// when the ratio is 1, because the scale factor divides out the unscaled total height.
        /// </summary>
        public double Length { get; private set; }
        public double Width { get; private set; }
        /// <summary>
        /// Absolute value of the final layer position, so it includes disabled layers and gaps. It
        /// is not recomputed after CompactLayers moves layers.
        /// </summary>
        public double Height { get; private set; }

        /// <summary>
        /// Multiplies the board length relative to the scaled stack height. A value of 2 gives
        /// Length = Width = 200.
        /// </summary>
        public double LengthToHeightRatio { get; set; }

        /// <summary>
        /// When true, a layer with a Thickness property uses its real thickness in mils. Otherwise
        /// GetLayerHeight applies fixed fractions of a default height.
        /// </summary>
        public bool UseRealLayerHeight { get; set; }

        /// <summary>
        /// When true, AddLayers inserts a gap of half the default layer height, in scaled units,
        /// after every layer.
        /// </summary>
        public bool ShowSpaceBetweenLayers { get; set; }

        public bool CreateStraightConductors { get; set; }

        /// <summary>
        /// This flag and ShowLayerNames are read only in Rebuild. Changing either has no effect
        /// until the next Rebuild.
        /// </summary>
        public bool ShowSubStackName { get; set; }

        public bool ShowLayerNames { get; set; }

        /// <summary>
        /// Lazily filters modelList, so the order is that of modelList: top to bottom while the
        /// scene is being built, and opacity order after Rebuild's sort.
        /// </summary>
        public IEnumerable<LayerModel> LayerModels
        {
            get
            {
                foreach (ModelVisual3D c in modelList)
                {
                    if (c is LayerModel)
                    {
                        yield return (LayerModel)c;
                    }
                }
            }
        }

        public IEnumerable<ViaModel> ViaModels
        {
            get
            {
                foreach (ModelVisual3D c in modelList)
                {
                    if (c is ViaModel)
                    {
                        yield return (ViaModel)c;
                    }
                }
            }
        }
        
        public IEnumerable<DrillModel> DrillModels
        {
            get
            {
                foreach (ModelVisual3D c in modelList)
                {
                    if (c is DrillModel)
                    {
                        yield return (DrillModel)c;
                    }
                }
            }
        }

        /// <summary>
        /// Yields both layer captions and the sub-stack caption. Callers that need only one kind
        /// test the type again.
        /// </summary>
        public IEnumerable<ModelVisual3D> TextCaptions
        {
            get
            {
                foreach (ModelVisual3D c in modelList)
                {
                    if (c is LayerCaption || c is SubStackCaption)
                        yield return c;
                }
            }
        }

        /// <summary>
        /// Electric layers of DefaultStack in stack order, or an empty list if DefaultStack is
        /// null. Filled on first access and not cleared by Rebuild, so it keeps the layers seen at
        /// that first use.
        /// </summary>
        private IList<ILayer> ConductiveLayers
        {
            get
            {
                return conductiveLayers ?? (conductiveLayers = DefaultStack?.Layers.Where(x => x.IsElectric()).ToList() ?? new List<ILayer>());
            }
        }

        #endregion
        
        #region Constructor, Destructor

        /// <summary>
        /// Sets up the model without building geometry. The size properties stay zero and modelList
        /// stays empty until Rebuild is called.
        /// </summary>
        public SubStackModel(IStackupDocument stackupDocument, ILayerStack subStack)
        {
            this.stackupDocument = stackupDocument;
            // The `as` cast passes null when the document does not implement the internal
            // interface.
            Stackup = MasterStackMaker.ConstructMasterStackup(stackupDocument as Services.IStackupDocumentInternal);
            DefaultStack = Stackup.Stacks.FirstOrDefault();
            SubStack = subStack;
            LengthToHeightRatio = 1;
            ShowSpaceBetweenLayers = false;
            UseRealLayerHeight = false;
            Width = 0.0;
            Length = 0.0;
            Height = 0.0;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Works only on LayerCaption objects created by the last Rebuild, so nothing appears if
        /// ShowLayerNames was false then. The Contains check prevents adding a caption to Children
        /// twice, and the sub-stack caption is never touched.
        /// </summary>
        public void MakeLayerCaptionsVisible(bool visible)
        {
            foreach (ModelVisual3D c in TextCaptions)
            {
                if (c is LayerCaption)
                {
                    if (visible && !Children.Contains(c))
                    {
                        Children.Add(c);
                    }
                    else if (!visible)
                    {
                        Children.Remove(c);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes every layer caption in modelList, including captions currently removed from
        /// Children by MakeLayerCaptionsVisible.
        /// </summary>
        public void UpdateLayerCaptionsText()
        {
            foreach (ModelVisual3D c in TextCaptions)
            {
                if (c is LayerCaption)
                {
                    (c as LayerCaption).UpdateText();
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sums the unscaled heights of all layers in DefaultStack, enabled or not. With a default
        /// of 0.1, a stack of copper, dielectric, copper gives 0.025 + 0.1 + 0.025 = 0.15.
        /// </summary>
        private double GetTotalLayerStackHeight(double defautLayerHeight)
        {
            double height = 0;
            foreach (ILayer layer in DefaultStack.Layers)
            {
                height += GetLayerHeight(layer, defautLayerHeight);
            }

            return height;
        }

        /// <summary>
        /// Spaces at least 6 conductor slots along Length. With Length 100 and 4 via spans: count
        /// 6, width 100/18 ≈ 5.556, gap 16.667, start 8.333. The sixth conductor then ends at 17.5
        /// widths, inside the 18 widths of Length. Valid only after AddLayers has set Length.
        /// </summary>
        private void CalculateConductorParams(out int conductorCount, out double conductorWidth, out double conductorGap, out double conductorStartPos)
        {
            conductorCount = System.Math.Max(SubStack.ViaSpans.Count, 6);
            conductorWidth = Length / (conductorCount * 3);
            conductorGap = conductorWidth * 3;
            conductorStartPos = conductorWidth * 1.5;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order matters. Layer models must exist and be positioned before vias look them up. Vias
        /// are registered with layers before the layers rebuild. Layer captions are positioned
        /// after that.
        /// </summary>
        public override void Rebuild()
        {
            // Clearing both collections lets Rebuild run repeatedly without duplicating models.
            Children.Clear();
            modelList.Clear();

            // No layers found for the Substack. Therefore dont add the models to the 3D viewer
            if (SubStack == null || DefaultStack == null || DefaultStack.Layers.Count == 0)
                return;

            this.AddLayers();

            this.AddViaSpans();

            // Runs after AddViaSpans has filled each layer model's ViaModels list.
            foreach (LayerModel model in this.LayerModels)
            {
                model.Rebuild();
            }

            if (ShowSubStackName)
            {
                this.AddSubStackCaption();
            }
            if (ShowLayerNames)
            {
                this.AddLayerCaptions();
            }

            // The comparison is reversed (m2 against m1), so higher opacity sorts first. Opacities
            // 100 and 40 place the 100 model first, and more transparent models are added to
            // Children later. List.Sort is not stable, so models with equal opacity may change
            // their relative order.
            modelList.Sort((ModelVisual3D m1, ModelVisual3D m2) =>
            {
                Material m1mat = null;
                Material m2mat = null;

                if (m1 is BaseVisualModel)
                {
                    m1mat = (m1 as BaseVisualModel).FrontMaterial;
                }
                if (m2 is BaseVisualModel)
                {
                    m2mat = (m2 as BaseVisualModel).FrontMaterial;
                }

                int m1opacity = MaterialFactory.GetMaterialOpacity(m1mat);
                return MaterialFactory.GetMaterialOpacity(m2mat).CompareTo(m1opacity);
            });

            foreach (ModelVisual3D model in modelList)
            {
                Children.Add(model);
            }
        }

        /// <summary>
        /// Positions layers from Z = 0 downward. Each enabled layer is centered half its height
        /// below the running position.
        /// </summary>
        private void AddLayers()
        {
            double totalLayerStackHeight = GetTotalLayerStackHeight(0.1);
            // Maps the total unscaled height onto DesiredLength. A total of 0.15 gives a scale of
            // about 666.67.
            double scaleFactor = DesiredLength / totalLayerStackHeight;
            // Replaces the 0.1 used for the total with the average layer height, and this new
            // value feeds GetLayerHeight below. For the copper, dielectric, copper example, 0.15/3
            // = 0.05 gives layer heights of 0.0125, 0.05 and 0.0125, which scale to a Height of
            // 50.
            double defautLayerHeight = totalLayerStackHeight / DefaultStack.Layers.Count;
            // With the example values, the gap is 0.05 * 0.5 * 666.67 ≈ 16.67.
            double spaceBetweenLayers = ShowSpaceBetweenLayers ? defautLayerHeight * 0.5 * scaleFactor : 0;

            double length = totalLayerStackHeight * LengthToHeightRatio * scaleFactor;
            Length = length;
            double width = Length;
            Width = width;

            this.CalculateConductorParams(out int conductorCount, out double conductorWidth, out double conductorGap, out double conductorStartPos);

            // Becomes true once any electric layer, enabled or not, has been passed. Overlays
            // above all copper get UpTextureFront, and overlays below copper get DownTextureFront.
            bool layerStackContainsElectricLayers = false;

            double layerPosition = 0;
            foreach (ILayer layer in DefaultStack.Layers)
            {
                layerStackContainsElectricLayers = layerStackContainsElectricLayers || layer.IsElectric();

                // Computed for every layer, so disabled layers still advance the position and
                // leave a gap that CompactLayers may close.
                double layerHeight = GetLayerHeight(layer, defautLayerHeight) * scaleFactor;

                // Only draw those layers which are enabled for the current substack
                if (Stackup.GetLayer(new LayerId(layer.Id, SubStack.Id)).IsEnabled)
                {
                    LayerModel layerModel;

                    // The first matching test decides the model type, so a layer that is both a
                    // signal layer and a surface finish becomes a SignalLayerModel.
                    if (layer.IsElectricSignals())
                    {
                        SignalLayerModel signalLayerModel = new SignalLayerModel(layer);
                        signalLayerModel.DesirableConductorCount = conductorCount;
                        signalLayerModel.ConductorWidth = conductorWidth;
                        signalLayerModel.ConductorGap = conductorGap;
                        signalLayerModel.ConductorStartPos = conductorStartPos;
                        signalLayerModel.StraightConductorLines = CreateStraightConductors;

                        layerModel = signalLayerModel;
                    }
                    else if (layer.IsSurfaceFinish())
                    {
                        layerModel = new SurfaceFinishLayerModel(layer);
                    }
                    else if (layer.IsElectricPlane())
                    {
                        layerModel = new PlaneLayerModel(layer);
                    }
                    else if (layer.IsOverlay())
                    {
                        SilkscreenLayerModel silkscreenLayerModel = new SilkscreenLayerModel(layer);
                        silkscreenLayerModel.Texture = true;
                        silkscreenLayerModel.TexturedSide = (layerStackContainsElectricLayers ? SilkscreenLayerModel.TextureOrientation.DownTextureFront : SilkscreenLayerModel.TextureOrientation.UpTextureFront);

                        layerModel = silkscreenLayerModel;
                    }
                    else
                    {
                        layerModel = new LayerModel(layer);
                    }

                    layerModel.Outline = layer.IsIsolation();
                    layerModel.Hatch = false;
                    layerModel.Height = layerHeight;
                    layerModel.Width = width;
                    layerModel.Length = length;
                    layerModel.FrontMaterial = MaterialFactory.GetLayerMaterial(layer);

                    // The transform is a translation along Z only. CompactLayers replaces it the
                    // same way.
                    layerModel.Transform = (Utils.GetTransform(new Vector3D(0, 0, layerPosition - layerHeight * 0.5)));

                    modelList.Add(layerModel);
                }

                // Runs for disabled layers as well as enabled ones.
                layerPosition -= layerHeight + spaceBetweenLayers;
            }

            Height = System.Math.Abs(layerPosition);

            this.CompactLayers(spaceBetweenLayers);
        }
        
        /// <summary>
        /// Starting from the core layer, each neighbor is moved toward the previous one until their
        /// centers are exactly half their combined heights plus the spacing apart. Layers are only
        /// pulled closer, never pushed apart. Example: previous center -10 with height 4, current
        /// center -2 with height 2 above it, offset 3, gap 8, so the current layer moves to -7.
        /// </summary>
        private void CompactLayers(double spaceBetweenLayers)
        {
            // Done to avoid large gap between copper and solder mask when exact layer thickness is used to construct 3D model
            List<LayerModel> layerModelList = LayerModels.ToList();
            // With no layer models this returns 0, and both loops below do nothing.
            int coreLayerIndex = GetCoreLayerIndex(layerModelList);

            // Going upwards from the core layer
            for (int i = coreLayerIndex - 1; i >= 0; i--)
            {
                LayerModel prevLayerModel = layerModelList[i + 1];
                LayerModel currLayerModel = layerModelList[i];

                double prevZPos = prevLayerModel.Transform.Value.OffsetZ;
                double currZPos = currLayerModel.Transform.Value.OffsetZ;

                double offset = (prevLayerModel.Height + currLayerModel.Height) * 0.5 + spaceBetweenLayers;

                // float.Epsilon is a tiny tolerance, so only real gaps trigger a move.
                if (currZPos - prevZPos > offset + float.Epsilon)
                {
                    currLayerModel.Transform = (Utils.GetTransform(new Vector3D(0, 0, prevZPos + offset)));
                }
            }

            // Going downwards from the core layer
            for (int i = coreLayerIndex + 1; i < layerModelList.Count; i++)
            {
                LayerModel prevLayerModel = layerModelList[i - 1];
                LayerModel currLayerModel = layerModelList[i];

                double prevZPos = prevLayerModel.Transform.Value.OffsetZ;
                double currZPos = currLayerModel.Transform.Value.OffsetZ;

                double offset = (prevLayerModel.Height + currLayerModel.Height) * 0.5 + spaceBetweenLayers;

                if (prevZPos - currZPos > offset + float.Epsilon)
                {
                    currLayerModel.Transform = (Utils.GetTransform(new Vector3D(0, 0, prevZPos - offset)));
                }
            }
        }

        /// <summary>
        /// An isolation core layer wins outright. Otherwise index 0 is the starting candidate, and
        /// only an isolation layer strictly nearer the middle replaces it. With 7 layers (middle 3)
        /// and isolation at 1 and 4, the result is 4. With isolation only at 6, the distance 3 ties
        /// with index 0, so 0 is kept.
        /// </summary>
        private int GetCoreLayerIndex(List<LayerModel> layerModelList)
        {
            // Find out if layerStack contains a core layer
            for (int i = 0; i < layerModelList.Count; i++)
            {
                if (layerModelList[i].Layer.IsIsolationCore())
                {
                    return i;
                }
            }

            // Find out layer, which is isolation and closes to middle
            int middleLayerIndex = layerModelList.Count / 2;

            int coreLayerIndex = 0;
            for (int i = 0; i < layerModelList.Count; i++)
            {
                if (layerModelList[i].Layer.IsIsolation() && System.Math.Abs(i - middleLayerIndex) < System.Math.Abs(coreLayerIndex - middleLayerIndex))
                {
                    coreLayerIndex = i;
                }
            }

            return coreLayerIndex;
        }

        /// <summary>
        /// The loop index fixes each via's position along Length. A mirrored copy reuses that
        /// index, so it sits in the same slot. It is added only when the original via was created
        /// and there are more than three conductive layers.
        /// </summary>
        private void AddViaSpans()
        {
            for (int viaSpanIndex = 0; viaSpanIndex < SubStack.ViaSpans.Count; viaSpanIndex++)
            {
                IViaSpan viaSpan = SubStack.ViaSpans[viaSpanIndex];
                
                ViaModel viaModel = this.AddViaSpan(viaSpan, viaSpanIndex, false);

                //if it is symmetric via, and number of signal layers are greater than three,  
                //then add via symmetric to the original one
                if (viaModel != null && viaSpan.IsSymmetric && ConductiveLayers.Count > 3)
                {
                    this.AddViaSpan(viaSpan, viaSpanIndex, true);
                }
            }

            // Covers mirrored vias too, since ViaModels reads everything added to modelList.
            foreach (ViaModel viaModel in ViaModels)
            {
                this.AddViaToLayerModels(viaModel);
            }
        }

        /// <summary>
        /// Returns null when either span end is not a conductive layer of DefaultStack or has no
        /// layer model, for example when disabled. Radii derive from conductor width: a width of
        /// 5.556 gives viaWidth 2.778, inner 1.944, cap 5.556 and cap offset 0.194.
        /// </summary>
        private ViaModel AddViaSpan(IViaSpan viaSpan, int viaIndex, bool mirrored)
        {
            this.CalculateConductorParams(out int conductorCount, out double conductorWidth, out double conductorGap, out double conductorStartPos);

            double viaWidth = conductorWidth * 0.5;
            
            double viaInnerRadius = viaWidth * 0.7;
            double viaCapRadius = viaWidth * 2;
            double viaCapOffset = viaInnerRadius * 0.1;
            
            ILayer startLayer = this.ConductiveLayers.FirstOrDefault(l => l.Id == viaSpan.StartLayerId);
            ILayer stopLayer = this.ConductiveLayers.FirstOrDefault(l => l.Id == viaSpan.StopLayerId);

            if (startLayer == null || stopLayer == null)
                return null;

            int startLayerIndex = ConductiveLayers.IndexOf(startLayer);
            int stopLayerIndex = ConductiveLayers.IndexOf(stopLayer);

            if (mirrored)
            {
                // Reflects the indices through the conductive list. With 6 conductive layers, a
                // span 0→1 becomes 5→4.
                startLayerIndex = ConductiveLayers.Count - 1 - startLayerIndex;
                stopLayerIndex = ConductiveLayers.Count - 1 - stopLayerIndex;

                startLayer = ConductiveLayers[startLayerIndex];
                stopLayer = ConductiveLayers[stopLayerIndex];
            }

            LayerModel startLayerModel = this.GetLayerModelByLayerId(startLayer.Id);
            LayerModel stopLayerModel = this.GetLayerModelByLayerId(stopLayer.Id);

            if (startLayerModel == null || stopLayerModel == null)
            {
                return null;
            }

            // Z decreases downward, so after this check startLayerModel is the upper layer.
            if (startLayerModel.Center.Z < stopLayerModel.Center.Z) // Are layers in correct order?
            {
                // They are not in correct order, therefore swap
                Utils.Swap(ref startLayerModel, ref stopLayerModel);
            }

            ViaModel viaModel = new ViaModel(stackupDocument, viaSpan, startLayerModel, stopLayerModel);

            // Blind and buried vias taper. The end given by the lower conductive index gets the
            // full radii, and the other end gets smaller ones. With viaWidth 2.778: outer 1.389
            // and inner 1.389 - (2.778 - 1.944) ≈ 0.556.
            if (viaSpan.Type == ViaSpanType.Blind || viaSpan.Type == ViaSpanType.Buried)
            {
                double outerViaInnerRadius = viaWidth * 0.5;
                double innerViaInnerRadius = outerViaInnerRadius - (viaWidth - viaInnerRadius);

                if (stopLayerIndex > startLayerIndex)
                {
                    viaModel.InnerTopRadius = viaInnerRadius;
                    viaModel.OuterTopRadius = viaWidth;
                    viaModel.InnerBottomRadius = innerViaInnerRadius;
                    viaModel.OuterBottomRadius = outerViaInnerRadius;
                }
                else
                {
                    viaModel.InnerTopRadius = innerViaInnerRadius;
                    viaModel.OuterTopRadius = outerViaInnerRadius;
                    viaModel.InnerBottomRadius = viaInnerRadius;
                    viaModel.OuterBottomRadius = viaWidth;
                }
            }
            else
            {
                viaModel.InnerTopRadius = viaInnerRadius;
                viaModel.OuterTopRadius = viaWidth;
                viaModel.InnerBottomRadius = viaInnerRadius;
                viaModel.OuterBottomRadius = viaWidth;
            }

            viaModel.CapRadius = viaCapRadius;

            double topLayerZPos = startLayerModel.Center.Z;
            double bottomLayerZPos = stopLayerModel.Center.Z;

            // The barrel spans between the facing surfaces of the two layers, less SmallNumber.
            // Centers at -1 and -21 with heights of 2 give 20 - 1 - 1 - 0.1 = 17.9. Each cap is
            // SmallNumber taller than its layer.
            viaModel.Height = (System.Math.Abs(bottomLayerZPos - topLayerZPos) - startLayerModel.Height * 0.5 - stopLayerModel.Height * 0.5) - SmallNumber;
            viaModel.TopCapHeight = startLayerModel.Height + SmallNumber;
            viaModel.BottomCapHeight = stopLayerModel.Height + SmallNumber;
            viaModel.HasTopCap = true;
            viaModel.HasBottomCap = true;

            viaModel.FrontMaterial = MaterialFactory.GetMaterial("Via");

            // A half cylinder from 0 to 180 degrees in 50 steps.
            viaModel.StepCount = 50;
            viaModel.StartAngle = 0;
            viaModel.StopAngle = 180;

            viaModel.Rebuild();

            // Placed just past the board edge in X, with slot centers along Y. Length 100, start
            // 8.333, gap 16.667 and index 2 give Y = -50 + 8.333 + 33.333 ≈ -8.333. Z is midway
            // between the two layer centers.
            double xPos = Width * 0.5 + viaCapOffset;

            double yPos = -Length * 0.5 + conductorStartPos + conductorGap * viaIndex;

            double zPos = (topLayerZPos + bottomLayerZPos) * 0.5;

            viaModel.Transform = Utils.GetTransform(new Vector3D(xPos, yPos, zPos), new Vector3D(1, 1, 1), 0, 0, 90);

            modelList.Add(viaModel);

            return viaModel;
        }

        private void AddBackdrill(ViaModel viaModel, LayerModel startLayerModel, LayerModel stopLayerModel, bool isTop)
        {
            LayerModel copperLayerModel;
            LayerModel originLayerModel;

            if (isTop)
            {
                copperLayerModel = GetTopCopperLayerModel();
                originLayerModel = startLayerModel;
            }
            else
            {
                copperLayerModel = GetBottomCopperLayerModel();
                originLayerModel = stopLayerModel;
            }

            if (copperLayerModel != null && originLayerModel != null)
            {
                if (copperLayerModel.Center.Z != originLayerModel.Center.Z)
                {
                    DrillModel drillModel = new DrillModel(viaModel.Via, originLayerModel, copperLayerModel);

                    drillModel.SimpleGeometry = false;
                    drillModel.FrontMaterial = MaterialFactory.GetMaterial("Drill");

                    drillModel.Radius = System.Math.Max(viaModel.OuterTopRadius, viaModel.OuterBottomRadius);
                    drillModel.StepCount = 50;

                    double topLayerPosition = copperLayerModel.Center.Z;
                    double bottomLayerPosition = originLayerModel.Center.Z;

                    if (isTop)
                    {
                        topLayerPosition += copperLayerModel.Height * 0.5 + 0.1;
                        bottomLayerPosition += originLayerModel.Height * 0.5;
                    }
                    else
                    {
                        topLayerPosition -= copperLayerModel.Height * 0.5 + 0.1;
                        bottomLayerPosition -= originLayerModel.Height * 0.5;
                    }

                    if (topLayerPosition < bottomLayerPosition) // Are layers in correct order?
                    {
                        // They are not in correct order, therefore swap
                        Utils.Swap(ref topLayerPosition, ref bottomLayerPosition);
                    }

                    drillModel.Height = System.Math.Abs(bottomLayerPosition - topLayerPosition);
                    drillModel.ConeHeight = originLayerModel.Height;

                    drillModel.Rebuild();

                    Point3D localCenter = viaModel.Transform.Transform(new Point3D(0, 0, 0));
                    localCenter.Z = (topLayerPosition + bottomLayerPosition) * 0.5;

                    double pitchAngle = 0;

                    if (!isTop)
                    {
                        pitchAngle = 180;
                    }

                    drillModel.Transform = Utils.GetTransform(new Vector3D(localCenter.X, localCenter.Y, localCenter.Z), new Vector3D(1, 1, 1), pitchAngle, 0, 0);

                    modelList.Add(drillModel);
                }
            }
        }

        private void AddSubStackCaption()
        {
            SubStackCaption capion = new SubStackCaption(this);

            modelList.Add(capion);
        }

        /// <summary>
        /// Skips disabled layers, surface layers and surface finishes. Electric layers get the
        /// caption above, and others below. UpdatePos relies on the layer model already having been
        /// rebuilt in Rebuild.
        /// </summary>
        private void AddLayerCaptions()
        {
            foreach (ILayer layer in DefaultStack.Layers)
            {
                // Only draw those layers which are enabled for the current substack
                if (Stackup.GetLayer(new LayerId(layer.Id, SubStack.Id)).IsEnabled)
                {
                    LayerModel layerModel = this.GetLayerModelByLayerId(layer.Id);
                    if (layerModel != null && !layer.Type.IsSurface() && !layer.Type.IsSurfaceFinish())
                    {
                        LayerCaption caption = new LayerCaption(layerModel);
                        caption.Side = (layer.Type.IsElectric() ? LayerCaption.RelativePosition.AtTop : LayerCaption.RelativePosition.AtBottom);
                        caption.UpdatePos();

                        modelList.Add(caption);
                    }
                }
            }
        }

        /// <summary>
        /// Widens the via's span to include a surface finish directly above its start layer or
        /// directly below its stop layer. It also registers the span between the inner and outer
        /// layers of every drill model carrying the same via id.
        /// </summary>
        private void AddViaToLayerModels(ViaModel viaModel)
        {
            ViaModel currentViaModel = viaModel;

            LayerModel startLayerModel = currentViaModel.StartLayerModel;
            LayerModel stopLayerModel = currentViaModel.StopLayerModel;

            SurfaceFinishLayerModel topSurfaceFinish = this.GetTopSurfaceFinishForLayerId(startLayerModel.Layer.Id);
            if (topSurfaceFinish != null)
            {
                startLayerModel = topSurfaceFinish;
            }

            SurfaceFinishLayerModel bottomSurfaceFinish = this.GetBottomSurfaceFinishForLayerId(stopLayerModel.Layer.Id);
            if (bottomSurfaceFinish != null)
            {
                stopLayerModel = bottomSurfaceFinish;
            }

            this.AddViaToLayerModels(currentViaModel, startLayerModel, stopLayerModel);

            IEnumerable<DrillModel> drills = DrillModels.Where(m => m.Via.Id.Equals(currentViaModel.Via.Id));

            foreach (DrillModel drillModel in drills)
            {
                this.AddViaToLayerModels(currentViaModel, drillModel.InnerLayerModel, drillModel.OuterLayerModel);
            }
        }

        /// <summary>
        /// Adds the via to every layer model between the two ends, inclusive and in current
        /// LayerModels order, dielectrics included. It does nothing if either end is not in the
        /// list. The Contains check stops overlapping spans from adding a via twice to the same
        /// layer.
        /// </summary>
        private void AddViaToLayerModels(ViaModel viaModel, LayerModel startLayerModel, LayerModel stopLayerModel)
        {
            List<LayerModel> layerModels = LayerModels.ToList();

            int startIndex = layerModels.IndexOf(startLayerModel);
            int stopIndex = layerModels.IndexOf(stopLayerModel);

            if (startIndex < 0 || stopIndex < 0)
                return;

            if (startIndex > stopIndex)
            {
                Utils.Swap(ref startIndex, ref stopIndex);
            }

            for (int iLayer = startIndex; iLayer <= stopIndex; iLayer++)
            {
                LayerModel layerModel = layerModels[iLayer];

                if (!layerModel.ViaModels.Contains(viaModel))
                {
                    layerModel.ViaModels.Add(viaModel);
                }
            }
        }

        /// <summary>
        /// Returns null when the layer has no model, which is the case for layers disabled in this
        /// sub-stack.
        /// </summary>
        private LayerModel GetLayerModelByLayerId(System.Guid id)
        {
            return this.LayerModels.FirstOrDefault(l => l.Layer.Id.Equals(id));
        }

        /// <summary>
        /// Finds the signal layer model with this id and returns the model just before it in
        /// modelList if that model is a surface finish. This depends on modelList still being in
        /// top-to-bottom insertion order, as it is during Rebuild before the sort. Plane layers are
        /// not considered.
        /// </summary>
        private SurfaceFinishLayerModel GetTopSurfaceFinishForLayerId(System.Guid id)
        {
            for (int index = 0; index < modelList.Count; index++)
            {
                ModelVisual3D model = modelList[index];

                if (model is SignalLayerModel)
                {
                    SignalLayerModel signalLayerModel = model as SignalLayerModel;

                    if (signalLayerModel.Layer.Id.Equals(id) && (index > 0) && modelList[index - 1] is SurfaceFinishLayerModel)
                    {
                        return (SurfaceFinishLayerModel)modelList[index - 1];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The same as the top lookup, but it checks the model just after the signal layer.
        /// </summary>
        private SurfaceFinishLayerModel GetBottomSurfaceFinishForLayerId(System.Guid id)
        {
            for (int index = 0; index < modelList.Count; index++)
            {
                ModelVisual3D model = modelList[index];

                if (model is SignalLayerModel)
                {
                    SignalLayerModel signalLayerModel = model as SignalLayerModel;

                    if (signalLayerModel.Layer.Id.Equals(id) && (index < modelList.Count - 1) && modelList[index + 1] is SurfaceFinishLayerModel)
                    {
                        return (SurfaceFinishLayerModel)modelList[index + 1];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans from the top of modelList and returns the first electric layer model, or null if
        /// an isolation layer comes first.
        /// </summary>
        private LayerModel GetTopCopperLayerModel()
        {
            for (int index = 0; index < modelList.Count; index++)
            {
                ModelVisual3D model = modelList[index];

                if (model is LayerModel)
                {
                    LayerModel layerModel = model as LayerModel;

                    if (layerModel.Layer.IsIsolation())
                        break;

                    if (layerModel.Layer.IsElectric())
                        return layerModel;
                }
            }

            return null;
        }

        private LayerModel GetBottomCopperLayerModel()
        {
            for (int index = modelList.Count - 1; index >= 0; index--)
            {
                ModelVisual3D model = modelList[index];

                if (model is LayerModel)
                {
                    LayerModel layerModel = model as LayerModel;

                    if (layerModel.Layer.IsIsolation())
                        break;

                    if (layerModel.Layer.IsElectric())
                        return layerModel;
                }
            }

            return null;
        }

        /// <summary>
        /// Real thickness in mils is used only when UseRealLayerHeight is set and Properties has a
        /// non-null Thickness entry. Otherwise the default is scaled by type: electric 0.25,
        /// surface finish 0.1, overlay 0.05, surface 0.2, anything else 1. A default of 0.1 gives
        /// copper 0.025. Checks run in that order, so the first matching type decides.
        /// </summary>
        private double GetLayerHeight(ILayer layer, double defautLayerHeight)
        {
            double layerHeight;

            bool hasThicknessProperty = layer.Properties.GetOrDefault("Thickness", null) != null;
            if (UseRealLayerHeight && hasThicknessProperty)
            {
                var layerThickness = layer.Thickness;
                // Using mils keeps every real height in one unit. The scale factor in AddLayers
                // then normalizes the total to DesiredLength.
                layerThickness = layerThickness.ConvertTo(Data.Dimensional.LengthUnit.Mil);
                layerHeight = layerThickness.Value;
            }
            else
            {
                layerHeight = defautLayerHeight;

                if (layer.IsElectric())
                {
                    layerHeight *= 0.25;
                }
                else if (layer.IsSurfaceFinish())
                {
                    layerHeight *= 0.1;
                }
                else if (layer.IsOverlay())
                {
                    layerHeight *= 0.05;
                }
                else if (layer.IsSurface())
                {
                    layerHeight *= 0.2;
                }
            }

            return layerHeight;
        }
        #endregion

        #region Data Members
        private IList<ILayer> conductiveLayers;
        /// <summary>
        /// The scene length, in model units, that the unscaled stack height maps to.
        /// </summary>
        private const double DesiredLength = 100.0;
        /// <summary>
        /// Clearance added to or removed from via barrel and cap heights.
        /// </summary>
        private const double SmallNumber = 0.1;
        /// <summary>
        /// Holds every generated model between Clear and the final copy into Children. The helper
        /// lookups read it, so its order matters.
        /// </summary>
        private readonly List<ModelVisual3D> modelList = new List<ModelVisual3D>();
        #endregion
    }
}
