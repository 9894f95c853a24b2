/*
 * Declares feature descriptors as public static fields, each with a fixed Guid, a localized
 * display name, editable and standard flags, and optionally the component references the feature
 * brings in. AllDescriptors gathers them by reflection on first access rather than from a
 * hand-kept list. Adding a public static descriptor field therefore makes it appear automatically,
 * while RigidFlexFeature is filtered out by its Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Melnotro.LayerStackManager.Properties;

using Melnotro.Infrastructure.Features;
using static Melnotro.LayerStackManager.Components.ComponentReferences;
using static Melnotro.ImpedanceCalculator.Components.ComponentReferences;

namespace Melnotro.LayerStackManager.Component.Configuration
{
	public static class FeatureDescriptors
	{
		/// <summary>
		/// Static field initializers run in textual order, so each component array must stay above
		/// the descriptor that reads it; if moved below, the descriptor would receive null.
		/// </summary>
		private static readonly FeatureComponentReference[] genericStackupFeatureComponents =
		{
			new FeatureComponentReference(LsmGenericStackupComponent.Id),
			new FeatureComponentReference(LsmGenericStackupUIComponent.Id, true)
		};

		public static readonly FeatureDescriptor GenericStackupFeature = new FeatureDescriptor(new Guid("{231FB828-14F8-43F8-9DDF-B2A90A4C5283}"),
																							   Resources.Feature_GenericStackup_DisplayName,
																							   isEditable: false,
																							   isStandard: true,
																							   attributes: FeatureAttributes.None,
																							   components: genericStackupFeatureComponents);
		
		/// <summary>
		/// Identifier of the DrillSpan feature.
		/// </summary>
		public static Guid DrillSpanFeatureId => new Guid("{0A82BA33-E4D8-43F3-9C01-412DC26BDD5E}");

		private static readonly FeatureComponentReference[] standardStackupFeatureComponents =
		{
			new FeatureComponentReference(LsmStandardStackupComponent.Id),
			new FeatureComponentReference(LsmStandardStackupUIComponent.Id, true)
		};

		public static readonly FeatureDescriptor StandardStackupFeature = new FeatureDescriptor(new Guid("{C8939E8A-FD0E-4D52-8860-B7A98F452016}"),
																							   Resources.Feature_StandardStackup_DisplayName,
																							   isEditable: true,
																							   isStandard: true,
																							   attributes: FeatureAttributes.None,
																							   components: standardStackupFeatureComponents);

		private static readonly FeatureComponentReference[] printedElectronicsStackupFeatureComponents =
		{
			new FeatureComponentReference(LsmPEStackupComponent.Id),
			new FeatureComponentReference(LsmPEStackupUIComponent.Id, true)
		};

		public static readonly FeatureDescriptor PrintedElectronicsStackupFeature = new FeatureDescriptor(new Guid("{68E477FE-0406-4BD2-AD1D-6DD49217052C}"),
																							   Resources.Feature_PrintedElectronicsStackup_DisplayName,
																							   isEditable: false,
																							   isStandard: false,
																							   attributes: FeatureAttributes.None,
																							   components: printedElectronicsStackupFeatureComponents);

		public static readonly FeatureDescriptor ImpedanceCalculatorFeature = new FeatureDescriptor(new Guid("{E3DF2B86-5F1B-49CA-B266-D1AE57F0BA6F}"),
																									Resources.Feature_ImpedanceCalculator_DisplayName,
																									isEditable: true,
																									isStandard: true,
																									attributes: FeatureAttributes.None,
																									components: new FeatureComponentReference(ImpedanceCalculatorComponent.Id));

		/// <summary>
		/// Has no component references and is left out of AllDescriptors by the Id filter in
		/// CollectDescriptors.
		/// </summary>
		public static readonly FeatureDescriptor RigidFlexFeature = new FeatureDescriptor(new Guid("{5277E6A4-9E5F-4F54-951F-DC18CFEB7530}"),
																						   Resources.Feature_RigidFlex_DisplayName,
																						   isEditable: true,
																						   isStandard: false);

		/// <summary>
		/// Typed as an array of IFeatureDescriptor, this field fails the IsAssignableFrom check in
		/// CollectDescriptors and is not collected itself; its members are already collected
		/// through their own fields.
		/// </summary>
		public static readonly IFeatureDescriptor[] StackupTechnologyFeatures = new IFeatureDescriptor[]
		{
			StandardStackupFeature,
			PrintedElectronicsStackupFeature
		};

		/// <summary>
		/// The Lazy caches the LINQ query rather than a list: GetFields runs once, but the
		/// Where/Select chain is deferred, so each enumeration of AllDescriptors reads the field
		/// values again.
		/// </summary>
		private static readonly Lazy<IEnumerable<IFeatureDescriptor>> allDescriptors = new Lazy<IEnumerable<IFeatureDescriptor>>(CollectDescriptors);

		public static IEnumerable<IFeatureDescriptor> AllDescriptors
		{
			get { return allDescriptors.Value; }
		}

		private static IEnumerable<IFeatureDescriptor> CollectDescriptors()
		{
			// Only public static fields qualify, so the private component arrays and the
			// DrillSpanFeatureId property are skipped; with the current fields this yields four
			// descriptors: generic, standard, printed electronics and impedance calculator.
			return typeof(FeatureDescriptors).GetFields(BindingFlags.Static | BindingFlags.Public)
											 .Where(f => typeof(IFeatureDescriptor).IsAssignableFrom(f.FieldType))
											 .Select(f => (IFeatureDescriptor)f.GetValue(null))
											 .Where(x => x.Id != RigidFlexFeature.Id);
		}
	}
}
