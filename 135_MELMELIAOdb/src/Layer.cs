/*
 * Loads one layer's components and features from an archive and links them to the step's EDA nets
 * and packages. Each load runs once and its task is cached, so every caller gets the same result.
 * Components join the layer's components file with the step's packages. Features come from the
 * features file, plus one picture feature on image layers. Net and pin queries find this layer's
 * index in the EDA layer name list and keep the feature references that carry it. Parser warnings
 * and consistency warnings all flow into one replay subject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using MELMELIA.Collections;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Eda;
using MELMELIA.Odb.Features;
using MELMELIA.Odb.Images;

namespace MELMELIA.Odb
{
	public class Layer : IWarningsSource
	{
		/// <summary>
		/// A ReplaySubject keeps every warning, so a subscriber that attaches to Warnings after a
		/// load has finished still gets that load's warnings.
		/// </summary>
		private readonly ReplaySubject<Errors.Warning> m_warnings = new ReplaySubject<Errors.Warning>();
		private readonly object m_lock = new object();

		private readonly LayerDefinition m_definition;
		private readonly IArchive m_archive;
		/// <summary>
		/// Set once by GetComponentsAsync and then returned to every caller; a faulted read stays
		/// stored here, so later calls see the same failure.
		/// </summary>
		private Task<IReadOnlyList<Component>> m_componentsTask;
		private Task<IReadOnlyIntKeyCollection<Feature>> m_featuresTask;

		public string Name => m_definition.Name;
		public uint Row => m_definition.Row;
		public LayerType Type => m_definition.Type;
		public LayerSubType SubType => m_definition.SubType;
		public Polarity Polarity => m_definition.Polarity;

		/// <summary>
		/// Gets whether the layer contains a picture.
		/// </summary>
		public bool IsImageLayer => (m_definition.Context == LayerContext.Misc && Type == LayerType.Document && m_archive.FileExists(Structure.GetLayerPictureFile(Step.Name, Name)));

		public Step Step { get; }

		IObservable<Errors.Warning> IWarningsSource.Warnings => m_warnings;

		internal Layer(Step step, LayerDefinition definition, IArchive archive)
		{
			Step = step;
			m_definition = definition;
			m_archive = archive;
		}

		/// <summary>
		/// Retrieves the components defined on the layer or an empty collection if the layer has no components.
		/// </summary>
		/// <remarks>
		/// Note that the returned collection is not immutable and will not update to reflect later changes to the
		/// layer.  The 'Features' collection is immutable and can be used to observe the layer's state over time.
		/// </remarks>
		public Task<IReadOnlyList<Component>> GetComponentsAsync()
		{
			// Checked outside the lock for the common case and again inside it, so two threads
			// racing here start only one read.
			if (m_componentsTask == null)
			{
				lock (m_lock)
				{
					if (m_componentsTask == null)
						m_componentsTask = ReadComponentsAsync();
				}
			}

			return m_componentsTask;
		}

		/// <summary>
		/// Retrieves the features defined on the layer, or null if there are none.
		/// </summary>
		public Task<IReadOnlyIntKeyCollection<Feature>> GetFeaturesAsync()
		{
			if (m_featuresTask == null)
			{
				lock (m_lock)
				{
					// Task.Run moves the synchronous parse onto the thread pool; when there is no
					// features file and no picture feature, the result is an empty read-only
					// collection.
					if (m_featuresTask == null)
						m_featuresTask = Task.Run(() => ReadFeatures());
				}
			}

			return m_featuresTask;
		}

		public async Task<IEnumerable<NetFeature>> GetFeaturesForNetAsync(Net net)
		{
			// The features load starts before the EDA data is awaited, so both reads run at once.
			Task<IReadOnlyIntKeyCollection<Feature>> featuresTask = GetFeaturesAsync();

			var edaData = await Step.GetEdaDataAsync().ConfigureAwait(false);
			// EDA feature references identify a layer by its position in the EDA layer name list;
			// if this layer's name is not in that list, no feature can link to it.
			int thisLayerNumber = edaData.LayerNames.IndexOf(Name);
			if (thisLayerNumber < 0)
				return Enumerable.Empty<NetFeature>();

			var features = await featuresTask;
			// Flattens every subnet's feature references, keeps those on this layer and looks each
			// one up by feature number, dropping null lookups; the query is lazy and runs only
			// when the result is enumerated.
			return (from subnet in net.Subnets
					from f in subnet.Features
					select new { FeatureRef = f, subnet.Type }
				)
				.Where(i => i.FeatureRef.LayerNumber == thisLayerNumber)
				.Select(i => new NetFeature(features[i.FeatureRef.FeatureNumber], i.Type))
				.Where(i => i.Feature != null);
		}

		public async Task<Net> GetNetForFeatureAsync(Feature feature)
		{
			Task<IReadOnlyIntKeyCollection<Feature>> featuresTask = GetFeaturesAsync();

			var edaData = await Step.GetEdaDataAsync().ConfigureAwait(false);
			int thisLayerNumber = edaData.LayerNames.IndexOf(Name);
			if (thisLayerNumber < 0)
				return null;

			var features = await featuresTask;
			// The feature's index in this layer's collection is the feature number the EDA
			// references use; a feature from another layer gives a negative index and throws.
			int featureNumber = features.IndexOf(feature);
			if (featureNumber < 0)
				throw new InvalidOperationException($"Attempt to find net for feature '{feature}', but the feature does not exist on layer {Name}");

			// Returns the first net that references this layer and feature number, or null when no
			// net claims the feature.
			return edaData.Nets
				.FirstOrDefault(n => n.Features.Any(f => f.LayerNumber == thisLayerNumber && f.FeatureNumber == featureNumber));
		}

		/// <summary>
		/// Returns the collection of features in the package associated with the given pin.
		/// </summary>
		public async Task<IEnumerable<Feature>> GetFeaturesForPinAsync(ComponentPin pin)
		{
			// A negative net or subnet number marks a pin with no net link, so there is nothing to
			// look up.
			if (pin.NetNum < 0 || pin.SubnetNum < 0)
				return Enumerable.Empty<Feature>();

			Task<IReadOnlyIntKeyCollection<Feature>> featuresTask = GetFeaturesAsync();

			var edaData = await Step.GetEdaDataAsync().ConfigureAwait(false);
			int thisLayerNumber = edaData.LayerNames.IndexOf(Name);
			if (thisLayerNumber  < 0)
				return Enumerable.Empty<Feature>();

			// Get the net and subnet references for the pin.  The subnet that the pin refers to contains all the
			// features, including the pins, for the package.
			var net = edaData.Nets[pin.NetNum];
			if (net == null || pin.SubnetNum >= net.Subnets.Length)
				return Enumerable.Empty<Feature>();

			var features = await featuresTask;
			return net.Subnets[pin.SubnetNum].Features
				.Where(f => f.LayerNumber == thisLayerNumber)
				.Select(f => features[f.FeatureNumber])
				.Where(f => f != null);
		}

		public override string ToString()
		{
			return $"{Name} ({Type}/{SubType})";
		}

		private async Task<IReadOnlyList<Component>> ReadComponentsAsync()
		{
			// The step's packages start loading first so they overlap the components parse;
			// packages are attached only after both finish.
			var packagesTask = Step.GetPackagesAsync();

			var components = await Task.Run(() => ReadComponents()).ConfigureAwait(false);
			var packages = await packagesTask.ConfigureAwait(false);
			await Task.Run(() => AssignPackagesToComponents(components, packages)).ConfigureAwait(false);

			return components;
		}

		private IReadOnlyList<Component> ReadComponents()
		{
			try
			{
				string filename = FindComponentsFilename();
				if (filename == null)
					return new List<Component>(0);

				using (var contents = m_archive.GetFileContents(filename))
				{
					var parser = new LayerComponentParser(contents, filename);
					// Forwarding is set up before Parse, so warnings raised while parsing reach
					// this layer's subject.
					m_warnings.SubscribeTo(parser);
					return parser.Parse();
				}
			}
			catch (System.IO.IOException ex)
			{
				throw new OdbException($"Error reading components file: {ex.Message}", ex);
			}
		}

		private string FindComponentsFilename()
		{
			string toeprintsFile = Structure.GetLayerComponentsFile(Step.Name, Name, 0);
			string bomFile = Structure.GetLayerComponentsFile(Step.Name, Name, 2);
			// The file built with index 2 wins; the one with index 0 is used only when it is
			// absent, and null means neither exists, giving an empty list.
			return m_archive.FileExists(bomFile) ? bomFile : (m_archive.FileExists(toeprintsFile) ? toeprintsFile : null);
		}

		private void AssignPackagesToComponents(IReadOnlyList<Component> components, IReadOnlyIntKeyCollection<Package> packages)
		{
			foreach (var component in components)
			{
				// Find the package.  It mustn't be null.
				var package = packages[component.PackageNum];
				// A missing package throws and fails the whole components load.
				component.Package = package ?? throw new OdbException($"Package #{component.PackageNum} not found for component {component.Reference}");

				// Check all the pins have matching package pin entries.
				foreach (var pin in component.Pins)
				{
					var packagePin = component.Package.Pins[pin.PackagePinNum];
					// A missing package pin only raises a warning and leaves that pin's PackagePin
					// unset, so loading carries on.
					if (packagePin == null)
						m_warnings.OnNext(new Errors.Warning($"Layer {Name}: pin #{pin.PackagePinNum} not found in package for component {component.Reference}"));
					else
						pin.PackagePin = packagePin;
				}
			}
		}

		private IReadOnlyIntKeyCollection<Feature> ReadFeatures()
		{
			try
			{
				IntKeyCollection<Feature> features = null;
				// Starts as the step's units; if a features file is read, the units its parser
				// reports replace them, so the picture is parsed with the same units.
				var units = Step.ProjectUnits;

				string filename = Structure.GetLayerFeaturesFile(Step.Name, Name);
				if (m_archive.FileExists(filename))
				{
					var data = ReadFeaturesFile(filename);
					features = data.Features;
					units = data.Units;
				}

				// An image layer gets one extra feature from its picture file, added after any
				// parsed features or forming the whole collection when there is no features file.
				if (IsImageLayer)
				{
					var imageFeature = CreateImageFeature(units);
					if (imageFeature != null)
					{
						if (features == null)
							features = new IntKeyCollection<Feature> { imageFeature };
						else
							features.Add(imageFeature);
					}
				}

				return features ?? ReadOnlyIntKeyCollection.Empty<Feature>();
			}
			catch (System.IO.IOException ex)
			{
				throw new OdbException("Error reading components file: " + ex.Message, ex);
			}
		}

		private ImageFeature CreateImageFeature(Units units)
		{
			try
			{
				// Parse the embedded image file.
				var image = ReadPictureFile(units);
				return image.CreateFeature();
			}
			catch (OdbException ex)
			{
				// A picture that fails with OdbException becomes a warning and a null feature, so
				// the other features still load; other exceptions propagate.
				m_warnings.OnNext(new Errors.Warning(ex.Location, $"{ex.Message}"));
				return null;
			}
		}

		private (IntKeyCollection<Feature> Features, Units Units) ReadFeaturesFile(string filename)
		{
			using (var contents = m_archive.GetFileContents(filename))
			{
				var parser = new LayerFeaturesParser(contents, filename, Step.ProjectUnits, Step.UserDefinedSymbols);
				// Each forwarded warning gets the layer name as a prefix, so messages from
				// different layers can be told apart.
				m_warnings.SubscribeTo(parser, w => w.WithMessagePrefix($"Layer '{Name}': "));
				return (parser.Parse(), parser.Units);
			}
		}

		private LayerImage ReadPictureFile(Units units)
		{
			string filename = Structure.GetLayerPictureFile(Step.Name, Name);
			using (var contents = m_archive.GetFileContents(filename))
			{
				var parser = new LayerPictureParser(m_archive, contents, filename, units);
				return parser.Parse();
			}
		}
	}
}
