/*
 * Connects a stackup document to a HelixViewport3D, showing it through one LayerStackModel plus a
 * fixed set of lights. Most public flags pass straight through to the model and take effect on its
 * next Update or rebuild, while the camera flags change the viewport at once. CameraSetup fits the
 * camera to the model's current bounds and caption points, so it has an effect only once Rebuild
 * has filled the model. A settings-changed event from the component refreshes the shared dimension
 * preferences and the caption text until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.LayerStackManager;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using Melnotro.LayerStackManager.Component;
using System.Windows;
using HelixToolkit.Wpf;

namespace Melnotro.LayerStackManager.Visualization
{
    public class LayerStackVisualizer : ILayerStackVisualizer, IDisposable
    {
        #region Properties

        private IStackup Stackup
        {
            get { return this.stackupDocument.Stackup; }
        }

        public ILayerStack SelectedSubStack
        {
            get { return this.layerStackModel.SelectedSubStack; }
            set { this.layerStackModel.SelectedSubStack = value; }
        }

        public bool ShowRealLayerThickness
        {
            get { return this.layerStackModel.UseRealLayerHeight; }
            set { this.layerStackModel.UseRealLayerHeight = value; }
        }

        public bool ShowStraightConductors
        {
            get { return this.layerStackModel.CreateStraightConductors; }
            set { this.layerStackModel.CreateStraightConductors = value; }
        }

        public bool ShowFullStack
        {
            get { return false; }
            set { }
        }

        public bool ManualCameraControl
        {
            get { return this.helixViewport.IsRotationEnabled; }
            set { this.helixViewport.IsRotationEnabled = value; }
        }

        /// <summary>
        /// The setter moves the camera to the new view with an animation time of 1000. UpdateCamera
        /// below uses 0 and jumps straight there.
        /// </summary>
        public bool ShowIn3D
        {
            get { return this.showIn3D; }
            set
            {
                this.showIn3D = value;
                CameraSetup(this.showIn3D, 1000);
            }
        }

        /// <summary>
        /// Switching the projection refits the view at once, because the width used by an
        /// orthographic camera differs from the distance used by a perspective one.
        /// </summary>
        public bool IsCameraOrthographic
        {
            get { return this.helixViewport.Orthographic; }
            set
            {
                this.helixViewport.Orthographic = value;
                UpdateCamera();
            }
        }

        public void UpdateCamera()
        {
            CameraSetup(ShowIn3D, 0);
        }

        #endregion

        #region Fields

        private Melnotro.Infrastructure.Settings.ISettingsDataSource settingsDataSource;
        private readonly Melnotro.Infrastructure.Composition.IDIContainer dicontainer;
        private readonly ILayerStackManagerComponent lsmComponent;
        private List<ModelVisual3D> debugGraphics = new List<ModelVisual3D>();

        /// <summary>
        /// Holds the layer model, the lights and any debug visuals as siblings. Clearing the
        /// model's own children in Rebuild therefore leaves the lights in place.
        /// </summary>
        HelixToolkit.Wpf.HelixViewport3D helixViewport;
        private readonly IStackupDocument stackupDocument;
        private readonly LayerStackModel layerStackModel;
        private bool showIn3D = false;

        #endregion

        #region Constructors

        /// <summary>
        /// The viewport is cleared first, so anything it showed before is dropped.
        /// </summary>
        public LayerStackVisualizer(Melnotro.Infrastructure.Composition.IDIContainer dicontainer, IStackupDocument stackupDocument, Melnotro.Infrastructure.Settings.ISettingsDataSource settingsDataSource, ILayerStackManagerComponent lsmComponent, HelixViewport3D helixViewport)
        {
            this.stackupDocument = stackupDocument;
            this.settingsDataSource = settingsDataSource;
            this.dicontainer = dicontainer;
            this.helixViewport = helixViewport;
            this.lsmComponent = lsmComponent;

            this.helixViewport.Children.Clear();
            this.layerStackModel = new LayerStackModel(stackupDocument);
            // First throws when the stackup has no stacks, so a document with at least one stack
            // is required.
            this.layerStackModel.SelectedSubStack = Stackup.Stacks.First();
            this.helixViewport.Children.Add(layerStackModel);

            LightSetup();

            if (lsmComponent != null)
            {
                lsmComponent.SettingsChanged += LsmComponent_SettingsChanged;
            }

            // Runs once here so the dimension preferences are set before any caption text is
            // built.
            OnGeneralSettingsChanged();
        }

        /// <summary>
        /// Detaches the handler so the component no longer holds this visualizer through its event.
        /// </summary>
        public void Dispose()
        {
            if (this.lsmComponent != null)
            {
                this.lsmComponent.SettingsChanged -= LsmComponent_SettingsChanged;
            }
        }

        private void LsmComponent_SettingsChanged(object sender, EventArgs e)
        {
            OnGeneralSettingsChanged();
        }

        /// <summary>
        /// Utils.DimPreferences is static, so this sets the format for every caption. When the
        /// document has no preferences of its own, a default set is created.
        /// </summary>
        public void OnGeneralSettingsChanged()
        {
            Utils.DimPreferences = this.stackupDocument.DimPreferences ?? Melnotro.Data.Dimensional.DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();
            this.layerStackModel.UpdateLayerCaptionsText();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Three white lights (one directional, two point) and a gray ambient light are added once,
        /// straight to the viewport rather than to the layer model.
        /// </summary>
        private void LightSetup()
        {
            var light1Visual = new ModelVisual3D();
            var dirLight1 = new DirectionalLight();
            dirLight1.Color = Colors.White;
            dirLight1.Direction = new Vector3D(-1, 0, -0.75);
            light1Visual.Content = dirLight1;
            helixViewport.Children.Add(light1Visual);

            light1Visual = new ModelVisual3D();
            var pointLight1 = new PointLight();
            pointLight1.Color = Colors.White;
            pointLight1.Position = new Point3D(-100, 0, 100);
            light1Visual.Content = pointLight1;
            helixViewport.Children.Add(light1Visual);

            light1Visual = new ModelVisual3D();
            var pointLight2 = new PointLight();
            pointLight2.Color = Colors.White;
            pointLight2.Position = new Point3D(0, 0, -100);
            light1Visual.Content = pointLight2;
            helixViewport.Children.Add(light1Visual);

            var ambLight = new ModelVisual3D();
            var amb = new AmbientLight() { Color = Colors.Gray };
            ambLight.Content = amb;
            helixViewport.Children.Add(ambLight);
        }

        /// <summary>
        /// Drill animation starts after the rebuild because the rebuild creates the drill models
        /// anew.
        /// </summary>
        public void Rebuild()
        {
            this.layerStackModel.Rebuild();
            this.layerStackModel.AnimateDrills();
        }

        public void RebuildSubStack(ILayerStack subStack)
        {
            this.layerStackModel.RebuildSubStack(subStack);
        }

        public void Update()
        {
            this.layerStackModel.Update();
        }

        public bool ShowLayerNames
        {
            get { return this.layerStackModel.ShowLayerNames; }
            set { this.layerStackModel.ShowLayerNames = value; }
        }

        public bool ShowSpaceBetweenLayers
        {
            get { return this.layerStackModel.ShowSpaceBetweenLayers; }
            set { this.layerStackModel.ShowSpaceBetweenLayers = value; }
        }


        public bool ShowSpaceBetweenSubStacks
        {
            get { return this.layerStackModel.ShowSpaceBetweenSubStacks; }
            set { this.layerStackModel.ShowSpaceBetweenSubStacks = value; }
        }


        public bool ShowOnlySelectedSubStack
        {
            get { return this.layerStackModel.ShowOnlySelectedSubStack; }
            set { this.layerStackModel.ShowOnlySelectedSubStack = value; }
        }


        /// <summary>
        /// Picks an eye direction, takes the scene extent as seen from it, pads and widens that
        /// extent to fit the viewport, then moves the camera back until the width fits a 45° field
        /// of view. It returns without moving the camera while the model is empty.
        /// </summary>
        private void CameraSetup(bool is3D, double animationTime = 0)
        {
            var eyePosition = is3D ? new Vector3D(-1, -0.75, -0.75) : new Vector3D(-1, 0, 0);
            eyePosition.Normalize();
            Vector3D lookDirection, upDirection;
            upDirection = new Vector3D(0, 0, 1);

            Rect3D bounds = Visual3DHelper.FindBounds(layerStackModel, Transform3D.Identity);
            if (bounds.IsEmpty)
                return;

            if (this.ShowLayerNames && this.ShowOnlySelectedSubStack)
            {
                bounds = Utils.Scale(bounds, 1, 2, 1); // Compensate for text displayed above and below a graphics
            }

            // Caption insertion points are added to the box corners so that text standing outside
            // the geometry still fits in view.
            var vertices = Utils.GetVertices(bounds);
            var textInsertionPoints = Utils.GetTextInsertionPoints(layerStackModel, Transform3D.Identity);
            vertices.AddRange(textInsertionPoints);

            double width;
            double height;
            Utils.GetOrthoProjectionSize(vertices, eyePosition, new Vector3D(0, 0, 1), out width, out height);
            // The aspect ratio is taken before the padding of 5% of the model length is added.
            double aspectbox = width / height;
            width = width + layerStackModel.Length * 0.05;

            // Example: a box aspect of 2 in a viewport of aspect 4 doubles the width, so the box
            // height rather than its width sets the fit. A narrower viewport leaves the width as
            // it is.
            double aspect = this.helixViewport.ActualWidth / (this.helixViewport.ActualHeight);
            if (aspect > aspectbox)
            {
                width *= aspect / aspectbox;
            }

            var orthoCamera = this.helixViewport.Camera as OrthographicCamera;
            if (orthoCamera != null)
            {
                orthoCamera.AnimateWidth(width, animationTime);
            }

            // The field of view is fixed at 45° so that the 22.5° half-angle below matches it.
            var perspCamera = this.helixViewport.Camera as PerspectiveCamera;
            double lookDistance;
            if (perspCamera != null)
            {
                perspCamera.FieldOfView = 45;
            }

            double fieldOfViewByWidth = width / 2;
            // Example: width 100 gives 50 / tan(22.5°) + 50 ≈ 120.7 + 50 ≈ 170.7. The extra
            // half-width keeps the camera back from the nearest geometry.
            lookDistance = fieldOfViewByWidth / Math.Tan(22.5 * Math.PI / 180) + fieldOfViewByWidth;

            // Set look direction
            eyePosition *= lookDistance;
            lookDirection = eyePosition;
            lookDirection.Negate();
            this.helixViewport.Camera.AnimateTo(
                new System.Windows.Media.Media3D.Point3D(lookDirection.X, lookDirection.Y, lookDirection.Z), eyePosition,
                upDirection, animationTime);
        }

        /// <summary>
        /// Replaces any earlier debug visuals with the camera frame axes drawn from the origin and
        /// a small sphere at each caption insertion point.
        /// </summary>
        private void DrawDebugGraphics(Vector3D look, Vector3D up)
        {
            // Remove previous debug data
            foreach (var mv in this.debugGraphics)
            {
                this.helixViewport.Children.Remove(mv);
            }
            debugGraphics.Clear();

            // Calculate CSys -> Look-Up-LookUp.
            Vector3D vz = look;
            vz.Negate();
            // The cross products build a right-handed frame from the up vector and the reversed
            // look vector, drawn in red, green and blue.
            Vector3D vx = Vector3D.CrossProduct(up, vz);
            Vector3D vy = Vector3D.CrossProduct(vz, vx);
            int vectorLen = 100;
            this.DebugAddVector(vz, vectorLen, Colors.Red);
            DebugAddVector(vx, vectorLen, Colors.Green);
            DebugAddVector(vy, vectorLen, Colors.Blue);

            var textInsertionPoints = Utils.GetTextInsertionPoints(this.layerStackModel, Transform3D.Identity);
            foreach (var p in textInsertionPoints)
            {
                DebugAddPoint(p, 2, Colors.Red);
            }

            // Add debug data to graphics
            foreach (var mv in this.debugGraphics)
            {
                this.helixViewport.Children.Add(mv);
            }
        }

        private void DebugAddVector(Vector3D dir, double len, Color c)
        {
            var pipeVisual = new PipeVisual3D();
            pipeVisual.Diameter = 1;
            pipeVisual.Point1 = new Point3D(0, 0, 0);
            pipeVisual.Point2 = pipeVisual.Point1 + dir * len;
            pipeVisual.Material = new DiffuseMaterial(new SolidColorBrush(c));
            debugGraphics.Add(pipeVisual);
        }

        private void DebugAddPoint(Point3D p, double diameter, Color c)
        {
            var pipeVisual = new SphereVisual3D();
            pipeVisual.Radius = diameter * 0.5;
            pipeVisual.Center = p;
            pipeVisual.Material = new DiffuseMaterial(new SolidColorBrush(c));
            debugGraphics.Add(pipeVisual);
        }

        #endregion
    }
}
