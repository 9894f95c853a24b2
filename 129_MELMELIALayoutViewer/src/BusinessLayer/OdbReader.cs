/*
 * Opens an ODB++ archive for one board and converts its step, layers, features, components and
 * pins into Direct2D shapes for the layout viewer. Calls must come in order: an OpenAsync overload
 * sets the project and archive, then SetRootStep sets the step that the net, layer, profile and
 * image-layer members all read. Warnings from the ODB project and from unsupported features are
 * merged into one replayed stream. The cancellation token is checked only inside the feature,
 * component and pin loops, so cancelling returns a partly filled layer rather than throwing.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using CoreDrawing = System.Drawing;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Odb;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Eda;
using MELMELIA.Odb.Features;
using MELMELIA.Odb.Utilities;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.ProjectClasses;
using Component = MELMELIA.Odb.Eda.Component;
using Geometry = SharpDX.Direct2D1.Geometry;
using LineShape = MELMELIA.LayoutViewer.Shapes.LineShape;
using OdbException = MELMELIA.Odb.OdbException;
using MELMELIA.Odb.Drawing;
using Feature = MELMELIA.Odb.Features.Feature;
using Layer = MELMELIA.Odb.Layer;
using MelmeliaFile = MELMELIA.Common.MelmeliaFile;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Worker class for reading ODB++ files.
    /// </summary>
    internal class OdbReader : IDisposable
    {
        private readonly IProject m_project;
        /// <summary>
        /// A ReplaySubject buffers every warning, so a subscriber that attaches after opening still
        /// receives the warnings raised earlier.
        /// </summary>
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();
        private readonly Factory m_direct2dFactory;
        private readonly StrokeStyleFactory m_strokeFactory;
        /// <summary>
        /// Set by OpenAsync; Dispose, SaveImageLayer, DeleteImageLayer and SetRootStep all
        /// dereference it.
        /// </summary>
        private OdbProject m_odbProject;
        /// <summary>
        /// Stays null until SetRootStep runs; GetNetsAsync, OdbLayers, GetProfileAsync and the
        /// image-layer save and delete all read it.
        /// </summary>
        private Step m_step;
        private readonly CancellationToken m_cancellationToken;
        private bool m_isDisposed;
        private IArchive m_archive;
        private readonly LayerColours m_layerColours;
        /// <summary>
        /// Net cache filled by the first GetNetsAsync call.
        /// </summary>
        private IReadOnlyIntKeyCollection<Net> m_nets;
        /// <summary>
        /// Created on the first unsupported feature; it holds the feature names already warned
        /// about, so each name is reported once per reader.
        /// </summary>
        private List<string> m_unknownFeatureNames;

        public IObservable<Warning> Warnings => m_warnings;

        /// <summary>
        /// Gets a value indicating whether the board data is writable.
        /// </summary>
        public bool IsWritable => m_archive?.IsWriteable ?? false;

        /// <summary>
        /// When the project's IO context is a PackFileIoContext, OpenAsync loads the embedded
        /// viewer archive instead of the board's original netlist file.
        /// </summary>
        public bool RunningFromPackFile => ((m_project?.Io) is PackFileIoContext);

        public string BoardName { get; }

        public OdbReader(IProject project, string board, Factory direct2dFactory, CancellationToken token,
                         LayerColours layerColours)
        {
            m_project = project;
            BoardName = board;
            m_direct2dFactory = direct2dFactory;
            m_strokeFactory = new StrokeStyleFactory(m_direct2dFactory);
            m_cancellationToken = token;
            m_layerColours = layerColours;
        }

        /// <inheritdoc cref="IDisposable.Dispose()" />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes internal and external resources if needed.
        /// </summary>
        /// <param name="disposing"> Indicates whether the method call comes from the disposable interface or the finalizer. </param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed resources are released only on the first call made with disposing true. The
            // flag is set on every path, so later calls do nothing.
            if (!(m_isDisposed == true) && (disposing == true))
            {
                // Null-conditional because the reader can be disposed before OpenAsync has created
                // the project.
                m_odbProject?.Dispose();
                m_strokeFactory.Dispose();
            }

            m_isDisposed = true;
        }

        /// <summary>
        /// This will open the odb++ archive and close it when this object dies.
        /// </summary>
        public async Task OpenAsync()
        {
            // The lambda runs on a thread-pool thread inside CreateOdbProject, so choosing and
            // opening the archive never blocks the caller.
            m_odbProject = await CreateOdbProject(() =>
            {
                if (RunningFromPackFile)
                {
                    return ArchiveFactory.GetEmbeddedViewer(m_project.Io, BoardName);
                }

                // Outside a pack file, the archive path is the board netlist's original file,
                // looked up by BoardName in the project's boards.
                MelmeliaFile originalFile = m_project.Boards[BoardName].NetList.OriginalFilename;
                return ArchiveFactory.Get(originalFile.IoContext, (string) originalFile);
            });
        }

        /// <summary>
        /// This will open the odb++ archive located at the given IO context and path.
        /// </summary>
        /// <param name="ioContext"> Where the odb++ archive is located. </param>
        /// <param name="path"> The path to the odb++ archive. </param>
        public async Task OpenAsync(IIoContext ioContext, string path)
        {
            m_odbProject = await CreateOdbProject(() => ArchiveFactory.Get(ioContext, path));
        }

        private async Task<OdbProject> CreateOdbProject(Func<IArchive> archiveFactory)
        {
            // After ConfigureAwait(false), the project creation and field assignments below may
            // run on a thread-pool thread and not on the caller's context.
            IArchive archive = await Task.Run(archiveFactory).ConfigureAwait(false);
            var odbProject = new OdbProject(archive, false);
            // Forwards every warning from the ODB project into this reader's replayed warning
            // stream.
            odbProject.Warnings.Subscribe(m_warnings);
            m_archive = archive;
            return odbProject;
        }

        /// <summary>
        /// Retrieves the list of nets on this board.
        /// </summary>
        public async Task<IReadOnlyIntKeyCollection<Net>> GetNetsAsync()
        {
            // The first call loads the nets from the step and stores them; later calls return the
            // stored collection without reading again.
            return m_nets ?? (m_nets = await m_step.GetNetsAsync().ConfigureAwait(false));
        }

        /// <summary>
        /// Retrieves the list of ODB++ layers installed in the project.
        /// </summary>
        public LayerCollection OdbLayers => m_step.Layers;

        /// <summary>
        /// Sets the root to be the top-most ODB step.
        /// </summary>
        public async Task SetRootStep()
        {
            // Only the first call queries the project, so repeated calls keep the same step.
            if (m_step == null)
            {
                m_step = await m_odbProject.GetRootStepAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Retrieves the profile containing the entire board.
        /// </summary>
        public async Task<Shape> GetProfileAsync()
        {
            Odb.Features.Surface surface = await m_step.GetProfileAsync().ConfigureAwait(false);
            // A profile equal to the Empty sentinel gives an EmptyShape, so callers always get a
            // non-null shape.
            if (surface == Odb.Features.Surface.Empty)
            {
                return new EmptyShape(m_direct2dFactory);
            }

            return new Shapes.Surface(m_direct2dFactory, surface);
        }

        /// <summary>
        /// Retrieves the image layer for the given ODB layer on this board.
        /// </summary>
        public async Task<ImageLayer> GetImageLayerAsync(Layer odbLayer, IProgress<ProgressReport> progress,
                                                         RenderTarget renderTarget)
        {
            progress.Report(new ProgressReport("Reading image layer"));

            var imageLayer = new ImageLayer(odbLayer.Name);
            await ReadImageLayerAsync(odbLayer, imageLayer, renderTarget).ConfigureAwait(false);

            // Reports completion at 100 percent once decoding finishes.
            progress.Report(new ProgressReport("Read layer", 100));
            return imageLayer;
        }

        /// <summary>
        /// Save an image layer to disk.
        /// </summary>
        public void SaveImageLayer(ImageLayer layer)
        {
            try
            {
                var imageSize = new CoreDrawing.SizeF(layer.Bounds.Size.Width, layer.Bounds.Size.Height);
                // Opacity is scaled from the 0–1 range to 0–255 with Convert.ToInt32, which rounds
                // halves to even. For example, 0.5 × 255 = 127.5 rounds to 128.
                var imageOpacity = new Opacity(Convert.ToInt32(layer.Opacity * 255));
                System.Drawing.Drawing2D.Matrix transform = layer.Transform.ToSystemDrawingMatrix();
                var feature = new ImageFeature(imageSize, transform, imageOpacity, layer.FileName);
                // The layer's bounds size, transform, opacity and file name are written as an
                // image feature on the current step.
                m_odbProject.AddImageLayer(m_step, layer.Name, feature);
            }
            catch (Exception e) when (IsImageLayerException(e))
            {
                throw new LayoutViewerException(e.Message, e);
            }
        }

        /// <summary>
        /// Delete an image layer from disk.
        /// </summary>
        public void DeleteImageLayer(string name)
        {
            try
            {
                m_odbProject.RemoveImageLayer(m_step, name);
            }
            catch (Exception e) when (IsImageLayerException(e))
            {
                throw new LayoutViewerException(e.Message, e);
            }
        }

        /// <summary>
        /// Exception filter: only IO, ODB and not-supported errors are wrapped in
        /// LayoutViewerException with the original as the inner exception; any other exception
        /// propagates unchanged.
        /// </summary>
        private static bool IsImageLayerException(Exception e)
        {
            return e is IOException || e is OdbException || e is NotSupportedException;
        }

        private async Task ReadImageLayerAsync(Layer odbLayer, ImageLayer layer, RenderTarget renderTarget)
        {
            IReadOnlyIntKeyCollection<Feature> features = await odbLayer.GetFeaturesAsync();
            // Only the first ImageFeature on the layer is decoded. A layer with none returns an
            // ImageLayer with nothing decoded.
            ImageFeature imageFeature = features.OfType<ImageFeature>().FirstOrDefault();
            if (imageFeature != null)
            {
                await layer.DecodeFeatureAsync(imageFeature, renderTarget);
            }
        }

        /// <summary>
        /// Retrieves a layer containing the geometric features.
        /// </summary>
        public async Task<GeometryLayer> GetGeometryLayerAsync(Layer odbLayer, IProgress<ProgressReport> progress)
        {
            progress.Report(new ProgressReport("Reading layer features"));
            // The layer colour is looked up by the ODB layer name.
            var layer = new GeometryLayer(odbLayer.Name, odbLayer.Type)
                        {
                            Colour = m_layerColours.GetColour(odbLayer.Name)
                        };

            // Features are read before components, and both fill the same GeometryLayer.
            await ReadLayerFeaturesAsync(odbLayer, layer, progress).ConfigureAwait(false);
            await ReadLayerComponentsAsync(odbLayer, layer, progress).ConfigureAwait(false);

            progress.Report(new ProgressReport("Read layer", 100));
            return layer;
        }

        private async Task ReadLayerComponentsAsync(Layer odbLayer, GeometryLayer layer, IProgress<ProgressReport> progress)
        {
            IReadOnlyList<Component> components = await odbLayer.GetComponentsAsync().ConfigureAwait(false);

            progress.Report(new ProgressReport("Creating components"));
            foreach (Component odbComponent in components)
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                var component = new MELMELIA.LayoutViewer.Shapes.Component(odbComponent);

                // Scaling x by −1 mirrors geometry across the Y axis.
                SharpDX.Matrix3x2 mirrorTransform = Matrix3x2.Scaling(-1, 1);
                // The ODB rotation in degrees is negated and converted to radians; for example, 90
                // becomes −π/2. The transform holds rotation only, with no translation to the
                // component location.
                SharpDX.Matrix3x2 transform = Matrix3x2.Rotation(MathUtil.DegreesToRadians(-odbComponent.Orientation.Rotation));

                // The mirror is applied only when the layer name matches this exact string.
                if (odbLayer.Name == "comp_+_bot")
                {
                    //For some reason components on the bottom are mirrored along the Y axis.
                    //Apply this transform to all geometry on the bottom layer to correct it.
                    transform *= mirrorTransform;
                }

                // If the package outline does not parse to a shape, the whole component, including
                // its pins, is skipped and never added to the layer.
                Shape packageOutline = ParseShape(odbComponent.Package.Outline);

                if (packageOutline != null)
                {
                    component.Outline = packageOutline;
                    // The outline geometry is wrapped in a rotated (and, on the bottom layer,
                    // mirrored) geometry. The unwrapped geometry is then disposed and replaced on
                    // the shape.
                    var transformed = new TransformedGeometry(m_direct2dFactory,
                                                              component.Outline.Geometry,
                                                              transform);

                    component.Outline.Geometry.Dispose();
                    component.Outline.Geometry = transformed;
                    // Package outlines are drawn unfilled with zero stroke width.
                    component.Outline.Fill = false;
                    component.Outline.Width = 0;

                    // Centre equals the component location plus the centre of the transformed
                    // outline bounds. For example, location (10, 20) with a bounds centre of (1,
                    // −0.5) gives (11, 19.5).
                    var packageCentre = new Vector2(odbComponent.Location.X, odbComponent.Location.Y)
                                      + component.Outline.Bounds.Center;

                    // The package bounds rectangle is passed through Shape.Transform with the
                    // component orientation and half its width and height. Its axis-aligned bounds
                    // then give the package box.
                    using (var packageBoundsGeometry = new RectangleGeometry(m_direct2dFactory,
                                                                             new RawRectangleF(odbComponent.Package.Bounds.Left,
                                                                                               odbComponent.Package.Bounds.Top,
                                                                                               odbComponent.Package.Bounds.Right,
                                                                                               odbComponent.Package.Bounds.Bottom)))
                    using (Geometry transformedBoundsGeometry = Shape.Transform(m_direct2dFactory,
                                                                                packageBoundsGeometry,
                                                                                odbComponent.Orientation,
                                                                                new Vector2(odbComponent.Package.Bounds.Width / 2.0f,
                                                                                            odbComponent.Package.Bounds.Height / 2.0f)))
                    {
                        RawRectangleF boundsBox = transformedBoundsGeometry.GetBounds();
                        // Abs keeps width and height positive whatever the axis direction.
                        // Example: bounds from (−1, −2) to (3, 0) give 4 × 2, centred at (11,
                        // 19.5), which gives a box at (9, 18.5).
                        float width = Math.Abs(boundsBox.Right - boundsBox.Left);
                        float height = Math.Abs(boundsBox.Top - boundsBox.Bottom);
                        component.PackageBounds = new RectangleF(((float) packageCentre.X) - (width / 2),
                                                                 ((float) packageCentre.Y) - (height / 2),
                                                                 width,
                                                                 height);

                        // The reference designator label is placed at the package centre and sized
                        // within the outline bounds.
                        component.Text = new Text(odbComponent.Reference, packageCentre, component.Outline.Bounds, 2.0f, true);
                    }

                    foreach (ComponentPin pin in odbComponent.Pins)
                    {
                        // Cancelling here stops reading pins, but the component is still added to
                        // the layer with the pins read so far.
                        if (m_cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Pins whose outline does not parse are skipped silently.
                        Shape outline = ParseShape(pin.PackagePin.Outline);
                        if (outline != null)
                        {
                            // Pins use the same rotation and mirror matrix as the package outline.
                            var r = new TransformedGeometry(m_direct2dFactory, outline.Geometry, transform);
                            outline.Geometry.Dispose();
                            outline.Geometry = r;

                            if (component.Outline != null)
                            {
                                outline.Fill = false;
                                outline.Width = 0;

                                var pinPoint = new Vector2(pin.PackagePin.Centre.X, pin.PackagePin.Centre.Y);
                                // The label point is moved by the same matrix as the geometry. For
                                // example, pin centre (1, 0) with a rotation of 90 maps to about
                                // (0, −1).
                                pinPoint = Matrix3x2.TransformPoint(transform, pinPoint);
                                var pinText = new Text(pin.Name, pinPoint, outline.Bounds, .4f, true);
                                var pinShape = new Shapes.Pin(outline, pinText, pin);
                                component.Pins.Add(pinShape);
                            }
                        }
                    }

                    layer.Components.Add(component);
                }
            }
        }

        private async Task ReadLayerFeaturesAsync(Layer odbLayer, GeometryLayer layer, IProgress<ProgressReport> progress)
        {
            IReadOnlyIntKeyCollection<Feature> features = await odbLayer.GetFeaturesAsync().ConfigureAwait(false);
            // Used as the denominator for progress. With zero features the loop body never runs,
            // so no division takes place.
            int totalFeatures = features.Count;
            int featuresProcessed = 0;
            var stopwatch = Stopwatch.StartNew();

            progress.Report(new ProgressReport("Creating geometries"));
            foreach (Feature feature in features)
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Lines are collected as Line objects with a cached stroke style from the symbol,
                // rather than going through ParseShape.
                var line = feature as Odb.Features.Line;
                if (line != null)
                {
                    (StrokeStyle style, float width) = m_strokeFactory.GetLineStyle(line.Symbol);
                    layer.Lines.Add(new Line(style, width, line));
                }
                else
                {
                    Shape shape = ParseShape(feature);
                    if (shape != null)
                    {
                        layer.Shapes.Add(shape);
                    }
                }

                ++featuresProcessed;
                // Progress is reported at most about every 100 ms, using integer percent. For
                // example, 250 of 1000 features gives 25.
                if (stopwatch.ElapsedMilliseconds > 100)
                {
                    var percent = (100 * featuresProcessed) / totalFeatures;
                    progress.Report(new ProgressReport("Creating geometries", percent));
                    stopwatch.Restart();
                }
            }
        }

        private Shape ParseShape(Feature feature)
        {
            Shape shape = null;
            // Turns a feature into a shape, or returns null. Callers include layer features,
            // package and pin outlines, and the children of user-defined symbols.
            switch (feature)
            {
                // A pad whose Symbol is null does not match this case.
                case Pad pad when pad.Symbol != null:
                {
                    shape = ParsePad(pad);
                    break;
                }

                case Odb.Features.Surface surface:
                {
                    shape = new Shapes.Surface(m_direct2dFactory, surface);
                    break;
                }

                case Odb.Features.Arc arc:
                {
                    shape = new Shapes.Arc(m_strokeFactory, m_direct2dFactory, arc);
                    break;
                }

                case Odb.Features.Line line:
                {
                    shape = new LineShape(m_direct2dFactory, m_strokeFactory, line, false);
                    break;
                }

                // Unmatched features produce a one-time warning per feature name and a null shape,
                // which every caller skips.
                default:
                {
                    ReportUnknownFeature(feature);
                    break;
                }
            }

            return shape;
        }

        private void ReportUnknownFeature(Feature feature)
        {
            // The list is created on demand.
            m_unknownFeatureNames = m_unknownFeatureNames ?? new List<string>();

            if (!m_unknownFeatureNames.Contains(feature.Name))
            {
                m_unknownFeatureNames.Add(feature.Name);
                FormattableString formattableWarning = $"The project contains one or more unsupported '{feature.Name}' features";
                m_warnings.OnNext(new Warning(formattableWarning));
            }
        }

        /// <summary>
        /// Parses an ODB++ pad feature break it down into a Direct2D representation.
        /// </summary>
        private Shape ParsePad(Pad pad)
        {
            // User-defined symbols are built from their own child features; every other symbol is
            // mapped to a shape class by reflection.
            if (pad.Symbol is UserDefinedSymbol)
            {
                return ParseUserDefinedShape(pad);
            }

            return CreateShape(pad);
        }

        private Shape ParseUserDefinedShape(Pad pad)
        {
            var childGeometries = new List<Geometry>();

            var userDefinedPad = pad.Symbol as UserDefinedSymbol;
            foreach (Feature feature in userDefinedPad.Features)
            {
                // Recurses through ParseShape, so nested user-defined pads are parsed the same
                // way, and unsupported children raise warnings and are left out.
                Shape child = ParseShape(feature);
                if (child != null)
                {
                    childGeometries.Add(child.Geometry);
                }
            }

            return new UserDefined(m_direct2dFactory, m_strokeFactory, pad, childGeometries);
        }

        /// <summary>
        /// Constructs a named shape from a pad.
        /// </summary>
        private Shape CreateShape(Pad pad)
        {
            Shape shape = null;

            // Every "Symbol" in the symbol's type name is removed and the rest is looked up in the
            // shapes namespace. For example, a type FooSymbol maps to
            // MELMELIA.LayoutViewer.Shapes.Foo.
            string shapeName = (pad.Symbol).GetType().Name.Replace("Symbol", "");
            string assemblyQualifiedName = "MELMELIA.LayoutViewer.Shapes." + shapeName;
            // Type.GetType with a namespace-qualified name searches only the calling assembly and
            // the core library. If nothing matches, no shape and no warning are produced.
            Type type = Type.GetType(assemblyQualifiedName);

            if (type != null)
            {
                // The matched type needs a constructor that takes the Direct2D factory, the stroke
                // factory and the pad; otherwise Activator throws.
                shape = (Shape)Activator.CreateInstance(type, m_direct2dFactory, m_strokeFactory, pad);
            }

            return shape;
        }
    }
}
