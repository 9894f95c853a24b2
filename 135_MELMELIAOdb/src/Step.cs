using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Eda;
using MELMELIA.Odb.Features;
using MELMELIA.Odb.Images;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Top level element for containing all the step data in an ODB++ archive.
    /// </summary>
    public class Step : IWarningsSource
    {
        /// <summary>
        /// The archive is shared with every layer and writer created here, so deleting or writing
        /// files through it changes what those objects read.
        /// </summary>
        private readonly IArchive m_archive;

        /// <summary>
        /// Created lazily under m_lock; once set it is never replaced, so a failed load stays
        /// failed for the life of the step.
        /// </summary>
        private Task<EdaData> m_edaDataTask;
        /// <summary>
        /// Keyed case-insensitively so a layer's subscription can be found and disposed by a name
        /// that differs only in case.
        /// </summary>
        private readonly Dictionary<string, IDisposable> m_layerWarningSubscriptions =
            new Dictionary<string, IDisposable>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Replays every earlier warning to late subscribers, so warnings raised while loading are
        /// not lost.
        /// </summary>
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();
        IObservable<Warning> IWarningsSource.Warnings => m_warnings;

        private readonly object m_lock = new object();

        /// <summary>
        /// The column the step occurs at in the script section, zero indexed
        /// </summary>
        internal uint Column { get; }

        /// <summary>
        /// Name of this step
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Set to <see langword="true"/> if the step's STEP-REPEAT section contains any
        /// substeps.
        /// </summary>
        public bool ContainsNestedSteps { get; internal set; } = false;

        /// <summary>
        /// Indicates whether the step is valid. If it is not valid, then the \odb++ archive
        /// failed a validity check when it was loaded, and any attempt to read step data is
        /// undefined.
        /// </summary>
        public bool IsValid { get; internal set; } = true;

        /// <summary>
        /// Indicates whether this step is netlist only. A netlist-only step contains only
        /// the netlist and HDR files, and as such will only contain EDA data but <i>not</i>
        /// any layer data.
        /// </summary>
        public bool IsNetlistOnly { get; }

        /// <summary>
        /// All the layers of the step. Forms a tree structure so accessing a layer needs a
        /// navigation strategy, eg: step.Layers["top"].Layers["inner"]
        /// </summary>
        public LayerCollection Layers { get; } = new LayerCollection();

        internal Units ProjectUnits { get; }
        internal IUserDefinedSymbols UserDefinedSymbols { get; }

        /// <summary>
        /// Warnings from the user-defined symbols are forwarded from construction onward; layers
        /// and parsers are subscribed as they are created.
        /// </summary>
        public Step(IArchive archive, uint column, string name, Units projectUnits, bool netlistOnly = false)
        {
            Column = column;
            Name = name;
            m_archive = archive;
            ProjectUnits = projectUnits;

            UserDefinedSymbols = new UserDefinedSymbols(archive);
            IsNetlistOnly = netlistOnly;

            m_warnings.SubscribeTo(UserDefinedSymbols);
        }

        /// <summary>
        /// Gets the profile of the board the <see cref="Step"/> represents. The profile is
        /// a <see cref="Surface"/> defined in the features file found in the step's root
        /// folder in the archive.
        /// </summary>
        /// <returns>A task returning this step's profile upon completion.</returns>
        public Task<Surface> GetProfileAsync()
        {
            // Profile file is expensive to read so do so on a background thread.
            return Task.Run(() => ReadProfile());
        }

        /// <summary>
        /// Gets the collection of packages used by the step. The collection is keyed by a
        /// package reference number that it assigns.
        /// </summary>
        /// <returns>
        /// A task returning the collection of packages upon completion.
        /// </returns>
        public async Task<IReadOnlyIntKeyCollection<Package>> GetPackagesAsync()
        {
            var edaData = await GetEdaDataAsync().ConfigureAwait(false);
            return edaData.Packages;
        }

        /// <summary>
        /// Gets the collection of nets used by the step, as defined by the step's EDA data.
        /// The collection is keyed by a net number that it assigns. To determine which nets
        /// are present on a given layer, use the <see cref="Layer.GetNetsAsync"/> method.
        /// </summary>
        /// <returns>
        /// A task returning the collection of packages upon completion.
        /// </returns>
        public async Task<IReadOnlyIntKeyCollection<Net>> GetNetsAsync()
        {
            var edaData = await GetEdaDataAsync().ConfigureAwait(false);
            return edaData.Nets;
        }

        internal Task<EdaData> GetEdaDataAsync()
        {
            // Loading the EDA data is expensive so do so once in the background as soon
            // as needed, and cache the result to be referenced later.
            if (m_edaDataTask == null)
            {
                // The second null check inside the lock stops two racing callers from each
                // starting a load; the first check avoids taking the lock once the task exists.
                lock (m_lock)
                {
                    if (m_edaDataTask == null)
                        m_edaDataTask = Task.Run(() => ReadEdaData());
                }
            }

            return m_edaDataTask;
        }

        /// <summary>
        /// A name already present is reported as a warning and skipped, so the first definition
        /// with a given name wins.
        /// </summary>
        internal void AddLayers(IEnumerable<LayerDefinition> layers)
        {
            foreach (var definition in layers)
            {
                if (Layers.Contains(definition.Name))
                {
                    var warning = new Warning($"Duplicate layer '{definition.Name}' in step '{Name}'");
                    m_warnings.OnNext(warning);
                    continue;
                }

                AddLayer(definition);
            }
        }

        private void AddLayer(LayerDefinition definition)
        {
            var layer = new Layer(this, definition, m_archive);

            // Add throws on a duplicate name, so this must only run once any existing layer of
            // that name has been removed.
            m_layerWarningSubscriptions.Add(definition.Name, m_warnings.SubscribeTo(layer));
            Layers.Add(layer);
        }

        private void RemoveLayer(string name)
        {
            // Disposing stops the removed layer's warnings reaching this step; a name with no
            // subscription is tolerated.
            if (m_layerWarningSubscriptions.TryGetValue(name, out var subscription))
            {
                subscription.Dispose();
                m_layerWarningSubscriptions.Remove(name);
            }

            Layers.Remove(name);
        }

        internal void CreateImageLayer(LayerDefinition definition, ImageFeature image)
        {
            // Files are written before the layer list changes, so if writing throws the existing
            // layer stays registered.
            var writer = new ImageLayerWriter(Name, m_archive);
            writer.Write(definition.Name, image);

            // Remove existing layer if there is one.
            if (Layers.Contains(definition.Name))
            {
                // Removal must come before AddLayer, whose dictionary Add would throw on the
                // existing name.
                RemoveLayer(definition.Name);
            }

            AddLayer(definition);
        }

        internal void RemoveImageLayer(string name)
        {
            RemoveLayer(name);

            // The layer is dropped from the collection first, so it is gone from the step even if
            // deleting its files fails.
            DeleteImageLayerFiles(name);
        }

        private void DeleteImageLayerFiles(string layerName)
        {
            var pictureFile = Structure.GetLayerPictureFile(Name, layerName);
            if (m_archive.FileExists(pictureFile))
            {
                // Image file will have an extension party off the given path, so get the
                // image file name from the picture metadata file.
                var imageFile = GetImageFilename(pictureFile);
                // Null means the picture file could not be read or parsed; the picture file itself
                // is still deleted.
                if (imageFile != null)
                    m_archive.DeleteFile(imageFile);

                m_archive.DeleteFile(pictureFile);
            }

            // The features file is deleted even when no picture file exists.
            m_archive.DeleteFile(Structure.GetLayerFeaturesFile(Name, layerName));
        }

        private string GetImageFilename(string pictureFilename)
        {
            try
            {
                // Read or parse failures are swallowed so that removing a layer is not blocked by
                // a damaged picture file.
                using (var contents = m_archive.GetFileContents(pictureFilename))
                {
                    var parser = new LayerPictureParser(m_archive, contents, pictureFilename, ProjectUnits);
                    return parser.Parse().Filename;
                }
            }
            catch (OdbException)
            {
            }
            catch (IOException)
            {
            }

            return null;
        }

        internal void ParseHeader()
        {
            var filename = Structure.GetStepHdrFile(Name);

            try
            {
                using (var contents = m_archive.GetFileContents(filename))
                {
                    var parser = new StepHdrParser(contents, filename, this);
                    parser.Parse();
                }
            }
            catch (IOException e)
            {
                // Only IOException is wrapped; an OdbException from the parser propagates
                // unchanged.
                throw new OdbException("Error reading step " + Name + " header file: " + e.Message, e);
            }
        }

        private EdaData ReadEdaData()
        {
            var filename = Structure.GetEdaDataFile(Name);

            try
            {
                using (var contents = m_archive.GetFileContents(filename))
                {
                    var parser = new EdaDataParser(contents, filename, Layers, IsNetlistOnly);
                    // Subscribed before Parse so warnings raised while parsing reach this step.
                    m_warnings.SubscribeTo(parser);
                    return parser.Parse();
                }
            }
            catch (IOException e)
            {
                throw new OdbException("Error reading EDA data file: " + e.Message, e);
            }
        }

        private Surface ReadProfile()
        {
            // A missing or malformed profile is reported as a warning and yields an empty surface
            // rather than throwing.
            Surface WarnAndReturnEmptySurface(string message)
            {
                var warning = Warning.FromString(message);
                m_warnings.OnNext(warning);

                return Surface.Empty;
            }

            var filename = Structure.GetStepProfileFile(Name);

            try
            {
                using (var contents = m_archive.GetFileContents(filename))
                {
                    var parser = new LayerFeaturesParser(contents, filename, ProjectUnits, UserDefinedSymbols);
                    m_warnings.SubscribeTo(parser);

                    var features = parser.Parse();
                    // Only the first feature is checked; any further features in the profile file
                    // are ignored.
                    if (features.FirstOrDefault() is Surface profile)
                        return profile;

                    return WarnAndReturnEmptySurface("Profile for step '" + Name + "' is not a valid surface object.");
                }
            }
            catch (IOException e)
            {
                return WarnAndReturnEmptySurface("Error reading profile file for step '" + Name + "': " + e.Message);
            }
        }

        /// <summary>
        /// Gets a string containing the name of the step.
        /// </summary>
        /// <returns>The step name.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
