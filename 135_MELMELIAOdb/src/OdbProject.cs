using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.IO;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Eda;
using System.Reactive.Subjects;
using MELMELIA.Errors;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Represents an ODB++ archive.
    /// </summary>
    public class OdbProject : IDisposable, IWarningsSource
    {
        private readonly IArchive m_archive;

        /// <summary>
        /// Started once in the constructor and shared, so every caller of GetRootStepAsync awaits
        /// the same load and sees the same step or exception.
        /// </summary>
        private readonly Task<Step> m_rootStepTask;

        private readonly bool m_netlistOnly;

        /// <summary>
        /// Replays every earlier warning to late subscribers, so parser warnings raised during the
        /// background load are not lost before anyone subscribes.
        /// </summary>
        private readonly ReplaySubject<Warning> m_warnings = new ReplaySubject<Warning>();

        /// <summary>
        /// Assigned only inside ReadRootStepAsync, so it is null until the root step task has got
        /// past reading the matrix.
        /// </summary>
        private OdbMatrix m_matrix;

        private bool m_isDisposed;

        /// <summary>
        /// Gets the warnings.
        /// </summary>
        /// <value>
        /// The warnings.
        /// </value>
        public IObservable<Warning> Warnings => m_warnings;

        /// <summary>
        /// Gets the product model information.
        /// </summary>
        /// <value>Product model information object.</value>
        public ProductModelInfo Info { get; private set; } = new ProductModelInfo();

        /// <summary>
        /// Initializes a new instance of the <see cref="OdbProject" /> class.
        /// </summary>
        /// <param name="archive">The archive to read the contents from.</param>
        /// <param name="netlistOnly">Whether to skip layer files and speed up loading the netlist.</param>
        public OdbProject(IArchive archive, bool netlistOnly = false)
        {
            m_archive = archive ?? throw new ArgumentNullException(nameof(archive));
            // The read starts here, before m_netlistOnly is assigned below, while ReadMatrixAsync
            // reads that field from a pool thread, so moving this line changes which value the
            // matrix parser may see.
            m_rootStepTask = ReadRootStepAsync();
            m_netlistOnly = netlistOnly;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="disposing">If settings <c>true</c> the archive is disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    m_archive.Dispose();
                }

                m_isDisposed = true;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return m_archive.ToString();
        }

        /// <summary>
        /// Gets the root step.
        /// </summary>
        /// <returns>The root step.</returns>
        public Task<Step> GetRootStepAsync()
        {
            return m_rootStepTask;
        }

        /// <summary>
        /// Adds an image layer which can be used for overlaying X-ray scan images etc.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <param name="name">The name of the layer.eg. 'xray', 'annotation', etc.</param>
        /// <param name="image">The image feature.</param>
        public void AddImageLayer(Step step, string name, ImageFeature image)
        {
            // The duplicate check runs before anything changes, so a clash leaves both the matrix
            // and the step untouched.
            if (step.Layers.Contains(name))
            {
                throw new OdbException("Layer " + name + " already exists");
            }

            // m_matrix is assigned by the background load, so callers must await GetRootStepAsync
            // first; before that this line throws.
            var layoutDefn = m_matrix.CreateImageLayer(name);

            step.CreateImageLayer(layoutDefn, image);

            // Written only after the step holds the new layer, so a failure in CreateImageLayer
            // leaves the matrix on disk unchanged.
            m_matrix.Write();
        }

        /// <summary>
        /// Removes a layer.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <param name="name">The name of the layer to remove.</param>
        public void RemoveImageLayer(Step step, string name)
        {
            // A missing layer yields null here and the method returns without error, so removing
            // an absent layer is a no-op.
            var layer = step.Layers[name];
            if (layer == null)
            {
                return;
            }

            if (!layer.IsImageLayer)
            {
                throw new OdbException("Only image layers can be modified");
            }

            step.RemoveImageLayer(name);

            // The matrix is rewritten only when it reports that it actually dropped the entry.
            if (m_matrix.RemoveImageLayer(name))
            {
                m_matrix.Write();
            }
        }

        /// <summary>
        /// Enumerates over all entries that should be packed when writing an archive.
        /// </summary>
        /// <param name="cancelToken">The cancellation token used to cancel the enumeration.</param>
        /// <returns></returns>
        public IEnumerable<PackEntry> GetPackEntries(CancellationToken cancelToken)
        {
            // The producer fills this queue on a pool thread while the caller consumes it lazily;
            // PackEnumerator.Run always calls CompleteAdding, which ends the foreach even on
            // failure.
            var queue = new BlockingCollection<PackEntry>();
            var enumeratingTask = Task.Run(async () =>
            {
                Step rootStep;
                try
                {
                    rootStep = await m_rootStepTask.ConfigureAwait(false);
                }
                catch
                {
                    queue.CompleteAdding();
                    throw;
                }
                var packEnumerator = new PackEnumerator(queue, m_archive, cancelToken);
                packEnumerator.Run(m_matrix.Steps, rootStep);
            });

            try
            {
                // The enumeration blocks between entries until the producer adds one or completes,
                // so the caller pulls entries as they are found rather than after the whole scan.
                foreach (var packEntry in queue.GetConsumingEnumerable())
                {
                    yield return packEntry;
                }
            }
            finally
            {
                // Runs also when the caller stops early; it then waits for the producer to finish,
                // and any error other than cancellation is rethrown to the caller.
                if (enumeratingTask != null)
                {
                    try
                    {
                        // Make sure task is complete, so exceptions are thrown on the main thread
                        enumeratingTask.GetAwaiter().GetResult();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
        }

        // Reads just the steps and EDA data, as quickly as possible, to minimise time to display the netlist.
        internal async Task<(Step, IEnumerable<Component>)> ReadNetlistDataAsync()
        {
            var rootStep = await m_rootStepTask.ConfigureAwait(false);

            var tasks = new List<Task> { ReadEdaDataAsync(rootStep) };

            var layerTasks = rootStep.Layers
                .Where(ly => ly.Type == LayerType.Component)
                .Select(ly => new { LayerName = ly.Name, Task = ly.GetComponentsAsync() })
                .ToList();
            tasks.AddRange(layerTasks.Select(x => x.Task));

            await Task.WhenAll(tasks).ConfigureAwait(false);

            // Safe to read Result here because WhenAll above has finished every task; a failed
            // layer has already thrown at the await.
            var components = layerTasks.SelectMany(t => t.Task.Result);

            return (rootStep, components);
        }

        private async Task<Step> ReadRootStepAsync()
        {
            // Misc info must come first: the matrix parser below takes Info.Units.
            var info = await ReadMiscInfoAsync().ConfigureAwait(false);
            Info = info;

            var matrix = await ReadMatrixAsync().ConfigureAwait(false);
            m_matrix = matrix;

            var steps = m_matrix.Steps.ToList();

            Step rootStep;

            // An archive with no steps cannot be loaded at all.
            if (steps.Count == 0)
            {
                throw new OdbException("No steps found");
            }

            if (steps.Count == 1)
            {
                rootStep = steps[0];
            }
            else
            {
                // Headers are parsed only when there is a choice; a lone step is taken as root
                // without reading its header.
                await ReadStepHeadersAsync(steps).ConfigureAwait(false);

                // The root is the single valid step that nests no other steps; zero or several
                // candidates are both errors.
                var possibleRootSteps = steps
                    .Where(s => s.IsValid && !s.ContainsNestedSteps)
                    .ToList();

                if (possibleRootSteps.Count > 1)
                {
                    throw new OdbException("Unable to determine which step to use. " +
                        "At least two are marked as being the root step.");
                }

                if (possibleRootSteps.Count == 0)
                {
                    throw new OdbException("Unable to determine which step to use. " +
                        "No steps appear to be a root step.");
                }

                rootStep = possibleRootSteps[0];
            }

            // Only the chosen root step forwards its warnings into this project's stream.
            m_warnings.SubscribeTo(rootStep);

            rootStep.AddLayers(m_matrix.Layers);

            return rootStep;
        }

        private Task<ProductModelInfo> ReadMiscInfoAsync()
        {
            return Task.Run(() =>
            {
                var fullMiscPath = "misc\\info";
                try
                {
                    using (var miscInfo = m_archive.GetFileContents(fullMiscPath))
                    {
                        var parser = new MiscInfoParser(miscInfo, fullMiscPath);
                        m_warnings.SubscribeTo(parser);
                        return parser.Parse();
                    }
                }
                catch (FileNotFoundException)
                {
                    // Misc info file optional as per spec, so just return empty
                    return new ProductModelInfo();
                }
                catch (IOException err)
                {
                    throw new OdbException("Error reading misc info file: " + err.Message, err);
                }
            });
        }

        /// <summary>
        /// Unlike misc info, a missing matrix is not tolerated: FileNotFoundException is an
        /// IOException and becomes an OdbException.
        /// </summary>
        private Task<OdbMatrix> ReadMatrixAsync()
        {
            return Task.Run(() =>
            {
                var fullMatrixPath = "matrix\\matrix";
                try
                {
                    using (var matrixData = m_archive.GetFileContents(fullMatrixPath))
                    {
                        var parser = new MatrixParser(matrixData, fullMatrixPath, m_archive, Info.Units, m_netlistOnly);
                        return parser.Parse();
                    }
                }
                catch (IOException err)
                {
                    throw new OdbException("Error reading matrix file: " + err.Message, err);
                }
            });
        }

        private Task ReadStepHeadersAsync(IEnumerable<Step> steps)
        {
            var readTasks = steps.Select(s => Task.Run(() =>
            {
                try
                {
                    // Each step's header is parsed on its own pool thread; a step that fails is
                    // marked invalid and a warning is raised instead of failing the whole load.
                    s.ParseHeader();
                }
                catch (OdbException err)
                {
                    // Non-standard ODB++. No header file.
                    AddWarning(Warning.FromString(err.Message));
                    s.IsValid = false;
                }
            })).ToList();

            return Task.WhenAll(readTasks);
        }

        private async Task ReadEdaDataAsync(Step step)
        {
            try
            {
                // Packages are awaited before nets, so the two are read one after the other.
                await step.GetPackagesAsync().ConfigureAwait(false);
                await step.GetNetsAsync().ConfigureAwait(false);
            }
            catch (OdbException err) when (err.InnerException is FileNotFoundException err2)
            {
                throw new OdbException("The file does not appear to contain netlist information", err2);
            }
        }

        internal void AddWarning(Warning warning)
        {
            m_warnings.OnNext(warning);
        }
    }
}
