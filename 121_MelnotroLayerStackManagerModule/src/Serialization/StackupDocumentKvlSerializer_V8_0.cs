/*
 * Converts a stackup document to a flat key-value list and back again, where each object becomes a
 * group of keys built from a prefix, a running index or a stack id, and a field name.
 * Serialization walks the document in a fixed order: document, user-property and feature metadata,
 * then the master stack, each stack, the layers of the first stack with their per-stack variants,
 * via and drill spans, impedance profiles and enabled transmission lines. Deserialization reads
 * the same groups in the same order. Each list ends at the first index whose identifying key is
 * missing, and later steps rely on earlier ones: layers go into the first stack, and spans are
 * typed from that stack's layers. Each layer also carries a legacy numeric layer id, made by
 * ranking the enabled layers of each kind, which the reader can turn back into a layer type.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Storage;
using Melnotro.LayerStackManager.Component.DataSource.Datasource;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.ImpedanceCalculator;
using PCB;
using Extensions = Melnotro.LayerStackManager.LayerSchema.Extensions;
#endregion

namespace Melnotro.LayerStackManager.Module.Serialization
{
	/// <summary>
	/// CanDeserializeImpl accepts a key-value list when it holds the master stack id key.
	/// </summary>
	internal class StackupDocumentKvlSerializer_V8_0 : StackupDocumentKvlSerializerBase
	{
		/// <summary>
		/// Keys are plain concatenations with no separator before the field name: LayerPrefix with
		/// index 2 plus "NAME" gives "LAYER_V8_2NAME", while VersionKey is written on its own.
		/// </summary>
		private const string VersionKey = "STACKUPVERSION";
		private const string DocumentPrefix = "STACKUPDOCUMENT";
		private const string FeaturePrefix = "FEATURE";
		private const string MasterStackPrefix = "LAYERMASTERSTACK_V8";
		private const string StackPrefix = "LAYERSUBSTACK_V8";
		private const string LayerPrefix = "LAYER_V8";
		/// <summary>
		/// Marks keys that carry raw entries of a layer's property dictionary, with the property
		/// name after the marker, as in "LAYER_V8_0$LSM$Thickness". The '$' keeps the prefix
		/// "LAYER_V8_1$LSM$" from matching keys of layer 10 or the sublayer keys
		/// "LAYER_V8_1_{...}".
		/// </summary>
		private const string LsmLayerPropertyPrefix = "$LSM$";
		private const string ViaSpanPrefix = "VIASPAN_V8";
		private const string DrillSpanPrefix = "DRILLPAIR_V8";
		private const string ImpedanceProfilePrefix = "IMPEDANCEPROFILE_V8";
		private const string TraceImpedancePrefix = "TRACEIMPEDANCE_V8";
		private const string ElectricParamsPrefix = "ELECTRICPARAMS";
		private const string UserPropertyPrefix = "USERPROPERTY";
		private const string VaultIdPrefix = "VAULTID";
		private const string VaultItemIdPrefix = "VAULTITEMID";
		private const string VaultRevisionPrefix = "VAULTREVID";

		public override StackupDocumentFormat Format { get; } = StackupDocumentFormats.Kvl_8_0;

		public StackupDocumentKvlSerializer_V8_0(ITypeMetadataProvider layerSchema) :
			base(layerSchema)
		{
		}

		public override bool CanSerialize { get { return true; } }
		public override bool CanDeserialize { get { return true; } }

		/// <summary>
		/// Only the presence of the master stack id key is tested, so a list holding that key is
		/// accepted whatever else it contains.
		/// </summary>
		protected override bool CanDeserializeImpl(KvlReader reader)
		{
			return reader.Properties.ContainsKey(MasterStackPrefix + "ID");
		}

		/// <summary>
		/// The order matches DeserializeImpl, and both sides treat the first stack in the list as
		/// the master whose layers carry the full layer records.
		/// </summary>
		protected override void SerializeImpl(KvlWriter writer, IStackupDocumentData document)
		{
			WriteDocumentProperties(writer, document);
			WriteUserPropertiesMetadata(writer, document);
			WriteFeatureSet(writer, document);
			WriteMasterStackProperties(writer, document);
			WriteStacks(writer, document);
			WriteLayers(writer, document);
			WriteViaSpans(writer, document);
			WriteDrillSpans(writer, document);
			WriteImpedanceProfiles(writer, document);
			WriteTransmissionLines(writer, document);
		}

		private void WriteDocumentProperties(KvlWriter writer, IStackupDocumentData document)
		{
			// A constant version value is written here, and DeserializeImpl does not read it back.
			writer.WriteProperty(VersionKey, 1);
			writer.WriteProperty(DocumentPrefix + "ID", document.DocumentId);
			writer.WriteProperty(DocumentPrefix + "REVISIONID", document.RevisionId);
			writer.WriteProperty(DocumentPrefix + "REVISIONDATE", document.RevisionDate);
			writer.WriteProperty(DocumentPrefix + VaultIdPrefix, document.VaultGuid);
			writer.WriteProperty(DocumentPrefix + VaultItemIdPrefix, document.VaultItemGuid);
			writer.WriteProperty(DocumentPrefix + VaultRevisionPrefix, document.VaultRevisionGuid);
		}

		private void WriteUserPropertiesMetadata(KvlWriter writer, IStackupDocumentData document)
		{
			// The index runs across all extensions and does not restart for each one, so the
			// reader sees one contiguous sequence and regroups entries by TYPEEXTENSIONID; two
			// extensions with two properties each give USERPROPERTY_0 to USERPROPERTY_3.
			int index = 0;
			foreach (var userPropertyExtension in document.LayerTypeExtensions)
			{
				foreach (var userProperty in userPropertyExtension.Properties)
				{
					string key = string.Format("{0}_{1}", UserPropertyPrefix, index);

					writer.WriteProperty(key + "TYPEEXTENSIONID", userPropertyExtension.Id);
					writer.WriteProperty(key + "EXTENDEDTYPEID", userPropertyExtension.ExtendedTypeId);
					writer.WriteProperty(key + "PROPERTYNAME", userProperty.PropertyName);
					// The display name is stored as a plain string, and ReadUserPropertiesMetadata
					// turns it back with an LString cast.
					writer.WriteProperty(key + "DISPLAYNAME", (string)userProperty.DisplayName);
					writer.WriteProperty(key + "DEFAULTORDERING", userProperty.DefaultOrdering);

					++index;
				}
			}
		}

		private void WriteFeatureSet(KvlWriter writer, IStackupDocumentData document)
		{
			// Only the id and display name are stored; on load, ReadFeatureSet looks the id up
			// among the known descriptors first.
			int index = 0;
			foreach (var feature in document.FeatureSet)
			{
				string key = string.Format("{0}_{1}", FeaturePrefix, index);

				writer.WriteProperty(key + "ID", feature.Id);
				writer.WriteProperty(key + "NAME", feature.DisplayName);

				++index;
			}
		}

		private void WriteMasterStackProperties(KvlWriter writer, IStackupDocumentData document)
		{
			// The master stack id reuses the document id, so ReadMasterStackProperties can take
			// the document id from it when the document group gave none.
			writer.WriteProperty(MasterStackPrefix + "ID", document.DocumentId);
			writer.WriteProperty(MasterStackPrefix + "TYPE", document.Stackup.Type);
			// A fixed name and fixed flag values are written for the master stack. The reader
			// restores only type, symmetry, library compliance and the roughness settings from
			// this group.
			writer.WriteProperty(MasterStackPrefix + "NAME", "Master layer stack");
			writer.WriteProperty(MasterStackPrefix + "ISFLEX", false);
			writer.WriteProperty(MasterStackPrefix + "SHOWTOPDIELECTRIC", false);
			writer.WriteProperty(MasterStackPrefix + "SHOWBOTTOMDIELECTRIC", false);
			writer.WriteProperty(MasterStackPrefix + "STYLE", 3);
			writer.WriteProperty("DISPLAYUNIT", 1);
			writer.WriteProperty(MasterStackPrefix + "SYMMETRIC", document.Stackup.IsSymmetric);
			writer.WriteProperty(MasterStackPrefix + "LIBRARYCOMPLIED", document.Stackup.LibraryCompliance);
			// The roughness type is stored by enum name, and the two factors as strings that
			// ReadMasterStackProperties parses back as LengthValue and RelativePercentValue.
			writer.WriteProperty(MasterStackPrefix + "ROUGHNESSTYPE", document.Stackup.RoughnessModelType.ToString());
			writer.WriteProperty(MasterStackPrefix + "ROUGHNESSFACTORSR", document.Stackup.RoughnessFactorModelSR.ToInvariantAsIsString());
			writer.WriteProperty(MasterStackPrefix + "ROUGHNESSFACTORRF", document.Stackup.RoughnessFactorModelRF.ToInvariantAsIsString());
		}

		private void WriteStacks(KvlWriter writer, IStackupDocumentData document)
		{
			// Stacks are written in list order and ReadStacks rebuilds them by the same index, so
			// the first stack here is still first, and still the master, after loading.
			for (var i = 0; i < document.Stackup.Stacks.Count; i++)
			{
				var stack = document.Stackup.Stacks[i];
				string key = string.Format("{0}_{1}", StackPrefix, i);

				writer.WriteProperty(key + "ID", stack.Id);
				writer.WriteProperty(key + "NAME", stack.Name);
				writer.WriteProperty(key + "SYMMETRIC", stack.IsSymmetric);
				writer.WriteProperty(key + "ISFLEX", stack.IsFlex);
				// SHOWTOPDIELECTRIC, SHOWBOTTOMDIELECTRIC and USEDBYPRIMS are always false at
				// stack level, and ReadStacks does not read them.
				writer.WriteProperty(key + "SHOWTOPDIELECTRIC", false);
				writer.WriteProperty(key + "SHOWBOTTOMDIELECTRIC", false);
				writer.WriteProperty(key + "TYPE", stack.Type);
				writer.WriteProperty(key + "USEDBYPRIMS", false);
				writer.WriteProperty(key + "SERVICE", stack.IsManaged);
			}
		}

		private void WriteLayers(KvlWriter writer, IStackupDocumentData document)
		{
			// Full layer records come only from the first stack. Other stacks appear only through
			// WriteSublayers, keyed by the first stack's layer ids, so a layer that exists only in
			// another stack is not written.
			var defaultStack = document.Stackup.Stacks.FirstOrDefault();
			if (defaultStack == null)
			{
				// With no stacks no layer keys are written, and on load ReadStacks then creates a
				// single default board stack.
				return;
			}

			// The map is built before the loop. CreateLayerDataIdMap gives every first-stack layer
			// an entry, so the lookup for LAYERID finds each layer id.
			var layerDataIdMap = CreateLayerDataIdMap(document.Stackup, defaultStack);

			for (var i = 0; i < defaultStack.Layers.Count; i++)
			{
				var layer = defaultStack.Layers[i];
				var layerTypeMetadata = LayerSchema.GetTypeMetadata(layer.TypeId);
				string key = string.Format("{0}_{1}", LayerPrefix, i);

				// LAYERID is the legacy numeric id. ReadLayers trusts ID and TYPEID first and uses
				// LAYERID only when TYPEID is empty.
				writer.WriteProperty(key + "LAYERID", layerDataIdMap[layer.Id]);
				writer.WriteProperty(key + "ID", layer.Id);
				writer.WriteProperty(key + "TYPEID", layer.TypeId);
				writer.WriteProperty(key + "NAME", layer.Name);
				writer.WriteProperty(key + "ISHIDDEN", layerTypeMetadata.IsHidden());

				WriteLayerProperties(writer, layer, key);
				WriteSublayers(writer, document, layer.Id, key);
			}
		}

		private void WriteLayerProperties(KvlWriter writer, ILayerData layer, string layerPrefix)
		{
			// The type is taken from the live layer object, then from schema metadata for its
			// TypeId, then from the unknown layer type, so an unrecognised TypeId still gets
			// metadata to test.
			var layerType = (layer as ILayer)?.Type ?? LayerSchema.GetTypeMetadata(layer.TypeId) ??
							LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.UnknownLayerTypeId);

			writer.WriteProperty(layerPrefix + "USEDBYPRIMS", layer.HasPrimitives);

			// Electric layers get the legacy copper keys, and isolation or solder mask layers get
			// the legacy dielectric keys. Any other layer gets only USEDBYPRIMS and its $LSM$
			// entries.
			if (layerType.IsElectric())
			{
				WriteLayerProperty(writer, layerPrefix + "COPTHICK", layer, "Thickness");
				WriteLayerProperty(writer, layerPrefix + "COMPONENTPLACEMENT", layer, "ComponentPlacement");
				WriteLayerProperty(writer, layerPrefix + "PULLBACKDISTANCE", layer, "PullbackDistance");
				WriteLayerProperty(writer, layerPrefix + "COPPERORIENTATION", layer, "CopperOrientation");
			}
			else if (layerType.IsIsolation() || layerType.IsSolderMask())
			{
				writer.WriteProperty(layerPrefix + "DIELTYPE", GetDielectricType(layerType));
				WriteLayerProperty(writer, layerPrefix + "DIELHEIGHT", layer, "Thickness");
				WriteLayerProperty(writer, layerPrefix + "DIELCONST", layer, "DielectricConstant");
				writer.WriteProperty(layerPrefix + "DIELMATERIAL", GetMaterialName(layer));
			}
			// Every raw property is written again under a $LSM$ key, so a value such as Thickness
			// appears under both a legacy key and a $LSM$ key. ReadLayerProperties copies the
			// $LSM$ entries last, so those values win.
			foreach (var kvp in layer.Properties)
			{
				writer.WriteProperty(layerPrefix + LsmLayerPropertyPrefix + kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Nothing is written when the property is missing or null. Length values are converted to
		/// millimetres when their unit is SI and to mils otherwise, so 0.035 mm stays in
		/// millimetres and a value in inches is written in mils; values of other dimensions are
		/// written unchanged.
		/// </summary>
		private void WriteLayerProperty(KvlWriter writer, string key, ILayerData layer, string propertyName)
		{
			object value;
			if (layer.Properties.TryGetValue(propertyName, out value) && value != null)
			{
				var dimValue = value as IDimValue;
				if (dimValue != null && dimValue.DimUnit.Dimension == Dimension.Length)
				{					
					if (dimValue.DimUnit.System == UnitSystem.SI)
					{
						value = dimValue.ConvertTo(LengthUnit.Milimeter);
					}
					else
					{
						value = dimValue.ConvertTo(LengthUnit.Mil);
					}
				}

				writer.WriteProperty(key, value);
			}
		}

		/// <summary>
		/// Prepreg is tested before core and then solder mask, so a type matching several checks
		/// gets the first match. Any other type gives NoDielectric, which
		/// GetLayerTypeIdFromDielectricType maps to null, and the reader then keeps the layer's own
		/// type.
		/// </summary>
		private RT_PCB.TDielectricType GetDielectricType(ITypeMetadata layerType)
		{
			if (layerType.IsIsolationPrepreg())
			{
				return RT_PCB.TDielectricType.eDielectric_Prepreg;
			}
			if (layerType.IsIsolationCore())
			{
				return RT_PCB.TDielectricType.eDielectric_Core;
			}
			if (layerType.IsSolderMask())
			{
				return RT_PCB.TDielectricType.eDielectric_SolderMask;
			}
			return RT_PCB.TDielectricType.eDielectric_NoDielectric;
		}

		/// <summary>
		/// Returns null when Material is missing or null, and otherwise the value's ToString text.
		/// </summary>
		private string GetMaterialName(ILayerData layer)
		{
			object value;
			if (layer.Properties.TryGetValue("Material", out value) && value != null)
			{
				return value.ToString();
			}
			return null;
		}

		/// <summary>
		/// Writes one group per stack for the given first-stack layer, including the first stack
		/// itself. The key is the layer prefix, an underscore and the stack id in "B" format
		/// upper-cased, and ReadSublayers builds the same key.
		/// </summary>
		private void WriteSublayers(KvlWriter writer, IStackupDocumentData document, Guid layerId, string layerPrefix)
		{
			var defaultStack = document.Stackup.Stacks.FirstOrDefault();
			var defaultLayer = defaultStack.Layers.Dictionary.GetOrDefault(layerId);

			foreach (var stack in document.Stackup.Stacks)
			{
				var layer = stack.Layers.Dictionary.GetOrDefault(layerId);
				string key = layerPrefix + "_" + stack.Id.ToString("B").ToUpperInvariant();

				// CONTEXT 0 means the layer exists in this stack and is enabled, and 1 covers both
				// disabled and absent. ReadSublayers treats any non-zero value as disabled and
				// creates the layer when it is absent.
				writer.WriteProperty(key + "CONTEXT", layer != null && layer.IsEnabled ? 0 : 1);
				writer.WriteProperty(key + "USEDBYPRIMS", layer != null && layer.HasPrimitives);
				writer.WriteProperty(key + "NAME", layer?.Name);

				// The first stack's values already came from WriteLayerProperties, so only other
				// stacks write $LSM$ overrides here. TYPEID is written only when it differs from
				// the first stack's layer.
				if (layer != null && stack != defaultStack)
				{
					var prefix = key + LsmLayerPropertyPrefix;

					if (layer.TypeId != defaultLayer.TypeId)
					{
						writer.WriteProperty(prefix + "TYPEID", layer.TypeId);
					}

					foreach (var kvp in layer.Properties)
					{
						writer.WriteProperty(prefix + kvp.Key, kvp.Value);
					}
				}
			}
		}

		private void WriteViaSpans(KvlWriter writer, IStackupDocumentData document)
		{
			// Via span keys hold the stack id as well as the index j, so indices restart at 0 for
			// each stack, and ReadViaSpans walks them stack by stack.
			foreach (var stack in document.Stackup.Stacks)
			{
				for (var j = 0; j < stack.ViaSpans.Count; ++j)
				{
					var viaSpan = stack.ViaSpans[j];
					string stackKey = string.Format("{0}_{1}_{2}", ViaSpanPrefix, stack.Id.ToString("B").ToUpperInvariant(), j);
					writer.WriteProperty(stackKey + "ID", viaSpan.Id);
					writer.WriteProperty(stackKey + "NAME", viaSpan.AutoName);
					writer.WriteProperty(stackKey + "CUSTOMNAME", viaSpan.CustomName);
					writer.WriteProperty(stackKey + "TYPE", viaSpan.Type);
					writer.WriteProperty(stackKey + "FIRSTLAYERID", viaSpan.StartLayerId);
					writer.WriteProperty(stackKey + "LASTLAYERID", viaSpan.StopLayerId);
					writer.WriteProperty(stackKey + "SYMMETRIC", viaSpan.IsSymmetric);
				}
			}
		}

		private void WriteDrillSpans(KvlWriter writer, IStackupDocumentData document)
		{
			foreach (var stack in document.Stackup.Stacks)
			{
				for (var j = 0; j < stack.DrillSpans.Count; ++j)
				{
					var drillSpan = stack.DrillSpans[j];
					string stackKey = string.Format("{0}_{1}_{2}", DrillSpanPrefix, stack.Id.ToString("B").ToUpperInvariant(), j);
					writer.WriteProperty(stackKey + "ID", drillSpan.Id);
					writer.WriteProperty(stackKey + "NAME", drillSpan.AutoName);
					writer.WriteProperty(stackKey + "CUSTOMNAME", drillSpan.CustomName);
					writer.WriteProperty(stackKey + "FIRSTLAYERID", drillSpan.StartLayerId);
					writer.WriteProperty(stackKey + "LASTLAYERID", drillSpan.StopLayerId);
					// The type is kept only as a bool, true for BackDrill and false for anything
					// else; ReadDrillSpans turns false into Constant.
					writer.WriteProperty(stackKey + "BACKDRILL", drillSpan.Type == DrillSpanType.BackDrill);
					writer.WriteProperty(stackKey + "SYMMETRIC", drillSpan.IsSymmetric);
				}
			}
		}

		private void WriteImpedanceProfiles(KvlWriter writer, IStackupDocumentData document)
		{
			// NAME holds AutoName and DESCRIPTION holds CustomName, and ReadImpedanceProfiles maps
			// them back the same way.
			for (var i = 0; i < document.Stackup.ImpedanceProfiles.Count; ++i)
			{
				var impedanceProfile = document.Stackup.ImpedanceProfiles[i];
				string key = string.Format("{0}_{1}", ImpedanceProfilePrefix, i);
				writer.WriteProperty(key + "ID", impedanceProfile.Id);
				writer.WriteProperty(key + "NAME", impedanceProfile.AutoName);
				writer.WriteProperty(key + "DESCRIPTION", impedanceProfile.CustomName);
				writer.WriteProperty(key + "TYPE", impedanceProfile.Type);
				writer.WriteProperty(key + "IMPEDANCE", impedanceProfile.Impedance);
				writer.WriteProperty(key + "TOLERANCE", impedanceProfile.Tolerance);
			}
		}

		private void WriteTransmissionLines(KvlWriter writer, IStackupDocumentData document)
		{
			// The index advances only for lines actually written, so keys stay contiguous when
			// lines are skipped; a gap would end ReadTransmissionLines early.
			int index = 0;

			// Disabled lines are not written, and on load every restored line is marked enabled.
			foreach (var transmissionLine in document.Stackup.TransmissionLines.Where(line => line.IsEnabled))
			{
				// The layer is looked up in the line's own stack, so a line whose layer is
				// disabled in that stack is skipped too.
				var layer =
					document.Stackup.Stacks.GetByKey(transmissionLine.Id.StackId).Layers.GetByKey(
						transmissionLine.Id.LayerId);
				if (!layer.IsEnabled)
				{
					continue;
				}

				string key = string.Format("{0}_{1}", TraceImpedancePrefix, index);
				writer.WriteProperty(key + "LAYERID", transmissionLine.Id.LayerId);
				writer.WriteProperty(key + "SUBSTACKID", transmissionLine.Id.StackId);
				writer.WriteProperty(key + "PROFILEID", transmissionLine.Id.ProfileId);
				writer.WriteProperty(key + "DIFFERENTIAL", transmissionLine.IsDifferential);
				writer.WriteProperty(key + "TOPREFID", transmissionLine.TopRefLayerId);
				writer.WriteProperty(key + "BOTREFID", transmissionLine.BottomRefLayerId);
				writer.WriteProperty(key + "WIDTH", transmissionLine.TraceWidth);
				writer.WriteProperty(key + "GAP", transmissionLine.TraceGap);
				writer.WriteProperty(key + "ETCH", transmissionLine.EtchFactor);
				writer.WriteProperty(key + "CALCMODE", transmissionLine.CalcMode);
				writer.WriteProperty(key + "IMPEDANCEERROR", transmissionLine.ImpedanceError);
				writer.WriteProperty(key + "TLTYPENAME", transmissionLine.TLTypeName);
				writer.WriteProperty(key + "HASPLATING", transmissionLine.HasPlating);
				writer.WriteProperty(key + "USESOLDERMASK", transmissionLine.UseSolderMask);
				writer.WriteProperty(key + "COATEDHEIGHT1", transmissionLine.CoatedHeight1);
				writer.WriteProperty(key + "COATEDHEIGHT2", transmissionLine.CoatedHeight2);
				writer.WriteProperty(key + "CLEARANCETOPLANE", transmissionLine.ClearanceToPlane);

				// Each electric parameter is written only when it has a value, under a key such as
				// "TRACEIMPEDANCE_V8_0_ELECTRICPARAMS_Z".
				var electricParameters = transmissionLine.ElectricParameters;
				if (electricParameters != null)
				{
					string tlParameterKeyBase = key + "_" + ElectricParamsPrefix + "_";
					if (electricParameters.Z.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "Z";
						writer.WriteProperty(tlParameterKey, electricParameters.Z.Value);
					}
					if (electricParameters.Zdif.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "Zdif";
						writer.WriteProperty(tlParameterKey, electricParameters.Zdif.Value);
					}
					if (electricParameters.Zo.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "Zo";
						writer.WriteProperty(tlParameterKey, electricParameters.Zo.Value);
					}
					if (electricParameters.Ze.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "Ze";
						writer.WriteProperty(tlParameterKey, electricParameters.Ze.Value);
					}
					if (electricParameters.TP.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "TP";
						writer.WriteProperty(tlParameterKey, electricParameters.TP.Value);
					}
					if (electricParameters.L.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "L";
						writer.WriteProperty(tlParameterKey, electricParameters.L.Value);
					}
					if (electricParameters.C.HasValue)
					{
						string tlParameterKey = tlParameterKeyBase + "C";
						writer.WriteProperty(tlParameterKey, electricParameters.C.Value);
					}

				}

				++index;
			}
		}

		/// <summary>
		/// Builds a map from layer id to legacy numeric id. Each stack in turn ranks its enabled
		/// layers by kind, and the first stack to map an id keeps that value. First-stack layers
		/// still unmapped afterwards, being disabled in every stack, get the NoLayer value.
		/// </summary>
		private Dictionary<Guid, int> CreateLayerDataIdMap(IStackupData stackup, ILayerStackData defaultStack)
		{
			var map = new Dictionary<Guid, int>();

			foreach (var stackData in stackup.Stacks)
			{
				FillLayerDataIdMap(stackData, map);
			}

			// The first ToList fixes the projected list before it is filtered against the map
			// filled above.
			var masterLayers = defaultStack.Layers.Select(
					l =>
						new {
							Id = l.Id,
							Type = (l as ILayer)?.Type ??
									LayerSchema.GetTypeMetadata(l.TypeId) ??
									LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.UnknownLayerTypeId)
						})
				.ToList()
				.Where(x => !map.ContainsKey(x.Id))
				.ToList();

			// After this step WriteLayers finds an entry for every first-stack layer id.
			foreach (var layer in masterLayers)
			{
				map.Add(layer.Id, V7_Layer.NoLayer().ToInteger_ForSave());
			}

			return map;
		}

		/// <summary>
		/// A null stack is skipped, and only enabled layers are ranked. Within each kind, the index
		/// i passed by ForEach counts positions among that kind's enabled layers, so it advances
		/// even past layers already mapped by an earlier stack.
		/// </summary>
		private void FillLayerDataIdMap(ILayerStackData stackData, Dictionary<Guid, int> map)
		{
			if (stackData == null) return;

			var remainingLayers = stackData.Layers.Where(layer => layer.IsEnabled).Select(
					l =>
						new {
							Id = l.Id,
							Type = (l as ILayer)?.Type ??
									LayerSchema.GetTypeMetadata(l.TypeId) ??
									LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.UnknownLayerTypeId)
						})
				.ToList();

			// The first overlay gets the top overlay value and each later one the bottom overlay
			// value; paste and solder mask layers below follow the same rule.
			remainingLayers
				.Where(x => Extensions.IsOverlay(x.Type))
				.ForEach((x, i) =>
				{
					if (!map.ContainsKey(x.Id))
					{
						map.Add(x.Id, 
							i == 0
							? V7_Layer.TopOverlay().ToInteger_ForSave()
							: V7_Layer.BottomOverlay().ToInteger_ForSave());
					}
				});

			remainingLayers
				.Where(x => Extensions.IsPasteMask(x.Type))
				.ForEach((x, i) =>
				{
					if (!map.ContainsKey(x.Id))
					{
						map.Add(x.Id, 
							i == 0
							? V7_Layer.TopPaste().ToInteger_ForSave()
							: V7_Layer.BottomPaste().ToInteger_ForSave());
					}
				});

			remainingLayers
				.Where(x => Extensions.IsSolderMask(x.Type))
				.ForEach((x, i) =>
				{
					if (!map.ContainsKey(x.Id))
					{
						map.Add(x.Id, 
							i == 0
							? V7_Layer.TopSolder().ToInteger_ForSave()
							: V7_Layer.BottomSolder().ToInteger_ForSave());
					}
				});

			// The count is needed to tell which signal layer is last.
			var signalLayerCount = remainingLayers.Where(x => Extensions.IsElectricSignals(x.Type)).Count();

			// With four enabled signal layers, i = 0 gets TopLayer, i = 1 gets SignalLayer(2), i =
			// 2 gets SignalLayer(3) and i = 3 gets BottomLayer; a single signal layer has i = 0
			// and gets TopLayer.
			remainingLayers
				.Where(x => Extensions.IsElectricSignals(x.Type))
				.ForEach(
					(x, i) =>
					{
						if (!map.ContainsKey(x.Id))
						{
							map.Add(x.Id, 
								i == 0
								? V7_Layer.TopLayer().ToInteger_ForSave()
								: i == signalLayerCount - 1
								? V7_Layer.BottomLayer().ToInteger_ForSave()
								: V7_Layer.SignalLayer((ulong)i + 1).ToInteger_ForSave());
						}
					});

			remainingLayers
				.Where(x => Extensions.IsElectricPlane(x.Type))
				.ForEach(
					(x, i) =>
					{
						if (!map.ContainsKey(x.Id))
						{
							// Planes are numbered from 1 in stack order, and dielectric and
							// mechanical layers below use i + 1 in the same way.
							map.Add(x.Id, V7_Layer.InternalPlaneLayer((ulong)i + 1).ToInteger_ForSave());
						}
					});

			remainingLayers
				.Where(x => Extensions.IsIsolation(x.Type))
				.ForEach(
					(x, i) =>
					{
						if (!map.ContainsKey(x.Id))
						{
							map.Add(x.Id, GetDielectricV7Layer(i + 1).ToInteger_ForSave());
						}
					});

			remainingLayers
				.Where(x => Extensions.IsMechanical(x.Type))
				.ForEach(
					(x, i) =>
					{
						if (!map.ContainsKey(x.Id))
						{
							map.Add(x.Id, V7_Layer.MechanicalLayer((ulong)i + 1).ToInteger_ForSave());
						}
					});
		}

		/// <summary>
		/// Builds the legacy id for a dielectric layer from fixed Flags and the given number;
		/// FillLayerDataIdMap passes numbers starting at 1.
		/// </summary>
		private V7_Layer GetDielectricV7Layer(int number)
		{
			return new V7_Layer {
				Flags = 513,
				N = (ushort)number
			};
		}

		protected override StackupDocumentData DeserializeImpl(KvlReader reader)
		{
			// The document starts with an empty StackupData so every later step can add to it.
			var document = new StackupDocumentData() { Stackup = new StackupData() };

			ReadDocumentProperties(reader, document);
			ReadUserPropertiesMetadata(reader, document);
			ReadFeatureSet(reader, document);

			// This is the only check that throws. The other read steps accept missing keys and
			// fall back to defaults or stop their list.
			if (!ReadMasterStackProperties(reader, document))
			{
				throw new Exception("Invalid stackup document");
			}

			// The order matters: ReadStacks needs the master's symmetry for its default stack,
			// ReadLayers fills the first stack, ReadSublayers copies that layer list into every
			// stack, and via spans are typed from those layers.
			ReadStacks(reader, document);
			ReadLayers(reader, document);
			ReadSublayers(reader, document);
			ReadViaSpans(reader, document);
			ReadDrillSpans(reader, document);
			ReadImpedanceProfiles(reader, document);
			ReadTransmissionLines(reader, document);
			return document;
		}

		private bool ReadDocumentProperties(KvlReader reader, StackupDocumentData document)
		{
			reader.ReadProperty<Guid>(DocumentPrefix + "ID", v => { document.DocumentId = v; });
			reader.ReadProperty<Guid>(DocumentPrefix + "REVISIONID", v => { document.RevisionId = v; });
			reader.ReadProperty<DateTime>(DocumentPrefix + "REVISIONDATE", v => { document.RevisionDate = v; });
			reader.ReadProperty<string>(DocumentPrefix + VaultIdPrefix, v => { document.VaultGuid = v; });
			reader.ReadProperty<string>(DocumentPrefix + VaultItemIdPrefix, v => { document.VaultItemGuid = v; });
			reader.ReadProperty<string>(DocumentPrefix + VaultRevisionPrefix, v => { document.VaultRevisionGuid = v; });
			// When this leaves DocumentId empty, ReadMasterStackProperties fills it from the
			// master stack id.
			return document.DocumentId != Guid.Empty;
		}

		private void ReadUserPropertiesMetadata(KvlReader reader, StackupDocumentData document)
		{
			// Reads USERPROPERTY_0, _1 and so on until an index lacks either id or the property
			// name. Display name and ordering are optional, and ordering is int.MaxValue when
			// missing.
			for (var index = 0; index < int.MaxValue; ++index)
			{
				string key = string.Format("{0}_{1}", UserPropertyPrefix, index);

				// Try retrieve and check prerequisites
				var extensionTypeId = reader.GetProperty<Guid>(key + "TYPEEXTENSIONID", Guid.Empty);
				var extendedTypeId = reader.GetProperty<Guid>(key + "EXTENDEDTYPEID", Guid.Empty);
				var propertyName = reader.GetProperty<string>(key + "PROPERTYNAME", null);
				var displayName = reader.GetProperty<string>(key + "DISPLAYNAME", null);
				var defaultOrdering = reader.GetProperty<int>(key + "DEFAULTORDERING", int.MaxValue);

				if (extensionTypeId == Guid.Empty || extendedTypeId == Guid.Empty || string.IsNullOrEmpty(propertyName))
				{
					break;
				}

				// Add prerequisites
				var typeMetadata = (TypeExtensionMetadata)document.LayerTypeExtensions.Dictionary.GetOrDefault(extensionTypeId);
				if (typeMetadata == null)
				{
					typeMetadata = new TypeExtensionMetadata(extensionTypeId) { ExtendedTypeId = extendedTypeId };
					document.LayerTypeExtensions.Add(typeMetadata);
				}

				// Add property
				var propertyDef = new PropertyMetadata(new PropertyId(extendedTypeId, extensionTypeId, propertyName)) {
					DisplayName = (LString)displayName,
					PropertyType = typeof(string),
					IsOptional = true,
					DefaultOrdering = defaultOrdering
				};
				typeMetadata.Properties.AddOrReplace(propertyDef);
			}
		}

		private bool ReadMasterStackProperties(KvlReader reader, StackupDocumentData document)
		{
			// The master stack id is used as the document id only when the document group gave
			// none.
			if (document.DocumentId.Equals(Guid.Empty))
			{
				reader.ReadProperty<Guid>(MasterStackPrefix + "ID", v => { document.DocumentId = v; });
			}

			// TYPE falls back to Core when missing.
			reader.ReadProperty<StackupType>(MasterStackPrefix + "TYPE", v => { document.Stackup.Type = v; }, StackupType.Core);
			reader.ReadProperty<bool>(MasterStackPrefix + "SYMMETRIC", v => { document.Stackup.IsSymmetric = v; });
			reader.ReadProperty<bool>(MasterStackPrefix + "LIBRARYCOMPLIED", v => { document.Stackup.LibraryCompliance = v; });
			reader.ReadProperty<RoughnessModelType>(MasterStackPrefix + "ROUGHNESSTYPE", v => { document.Stackup.RoughnessModelType = v; });
			reader.ReadProperty<LengthValue>(MasterStackPrefix + "ROUGHNESSFACTORSR", v => { document.Stackup.RoughnessFactorModelSR = v; });
			reader.ReadProperty<RelativePercentValue>(MasterStackPrefix + "ROUGHNESSFACTORRF", v => { document.Stackup.RoughnessFactorModelRF = v; });

			// The result is the same key test as CanDeserializeImpl, so a list accepted there
			// passes this check.
			return reader.Properties.ContainsKey(MasterStackPrefix + "ID");
		}

		private void ReadFeatureSet(KvlReader reader, StackupDocumentData document)
		{
			// Stops at the first index without a feature id.
			for (var index = 0; index < int.MaxValue; ++index)
			{
				string key = string.Format("{0}_{1}", FeaturePrefix, index);
				var featureId = reader.GetProperty<Guid>(key + "ID", Guid.Empty);
				if (featureId.Equals(Guid.Empty))
				{
					break;
				}

				var displayName = reader.GetProperty<string>(key + "NAME", null);

				// Find the standard feature by id
				var featureDescriptor =
					FeatureDescriptors.AllDescriptors
						.Where(fd => fd.Id == featureId)
						.FirstOrDefault();

				if (featureDescriptor == null)
				{
					featureDescriptor = new FeatureDescriptor(featureId, displayName);
				}

				document.FeatureSet.Add(featureDescriptor);
			}
		}

		private void ReadStacks(KvlReader reader, StackupDocumentData document)
		{
			// Stops at the first index without a stack id; the order read here decides which stack
			// is the master.
			for (var index = 0; index < int.MaxValue; ++index)
			{
				string key = string.Format("{0}_{1}", StackPrefix, index);

				var stack = new LayerStackData();
				reader.ReadProperty<Guid>(key + "ID", v => stack.Id = v, Guid.Empty);
				if (stack.Id.Equals(Guid.Empty))
				{
					break;
				}

				reader.ReadProperty<string>(key + "NAME", v => stack.Name = v);
				reader.ReadProperty<bool>(key + "SYMMETRIC", v => stack.IsSymmetric = v);
				reader.ReadProperty<bool>(key + "ISFLEX", v => stack.IsFlex = v);
				reader.ReadProperty<bool>(key + "SERVICE", v => stack.IsManaged = v);
				reader.ReadProperty<LayerStackType>(key + "TYPE", v => stack.Type = v);
				document.Stackup.Stacks.Add(stack);
			}

			// When no stacks were stored, one board stack is created with a new random id and the
			// master's symmetry flag, which ReadMasterStackProperties must already have read.
			if (document.Stackup.Stacks.Count == 0)
			{
				var defaultStack = new LayerStackData {
					Id = Guid.NewGuid(),
					Name = "Board Layer Stack",
					IsSymmetric = document.Stackup.IsSymmetric,
					IsFlex = false,
					IsManaged = false,
					Type = LayerStackType.Board,
				};

				document.Stackup.Stacks.Add(defaultStack);
			}
		}

		private void ReadLayers(KvlReader reader, StackupDocumentData document)
		{
			// ReadStacks leaves at least one stack, so this return is reached only if that has not
			// run.
			var defaultStack = document.Stackup.Stacks.FirstOrDefault();
			if (defaultStack == null)
			{
				return;
			}

			for (var index = 0; index < int.MaxValue; ++index)
			{
				string key = string.Format("{0}_{1}", LayerPrefix, index);

				var layer = new LayerData();
				reader.ReadProperty<Guid>(key + "ID", v => layer.Id = v, Guid.Empty);
				if (layer.Id == Guid.Empty)
				{
					break;
				}

				// The type id is resolved in three steps: TYPEID, then the legacy numeric LAYERID,
				// then the TYPE name. Each step runs only when the earlier ones left Guid.Empty.
				reader.ReadProperty<Guid>(key + "TYPEID", v => layer.TypeId = v, Guid.Empty);
				reader.ReadProperty<string>(key + "NAME", v => layer.Name = v);

				if (layer.TypeId.Equals(Guid.Empty))
				{
					// A LAYERID of 0 is treated as absent.
					var layerDataId = reader.GetProperty(key + "LAYERID", 0);
					if (layerDataId != 0)
					{
						layer.TypeId = GetLayeTypeIdFromDataIdForSave(layerDataId);
					}

					if (layer.TypeId.Equals(Guid.Empty))
					{
						var typeName = reader.GetProperty<string>(key + "TYPE", null);
						if (!string.IsNullOrEmpty(typeName))
						{
							layer.TypeId = GetLayeTypeIdFromTypeName(typeName);
						}
					}
				}

				ReadLayerProperties(reader, layer, string.Format("{0}_{1}", LayerPrefix, index));
				defaultStack.Layers.Add(layer);
			}
		}

		private void ReadLayerProperties(KvlReader reader, LayerData layer, string layerPrefix)
		{
			// An empty or unknown type id resolves to the unknown layer type's metadata.
			var layerType = LayerSchema.GetTypeMetadata(layer.TypeId) ??
							LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.UnknownLayerTypeId);

			// Foil layers read the legacy copper keys into the named properties that
			// WriteLayerProperties takes them from.
			if (layerType.IsOfType(StandardLayerSchemaTypes.FoilLayerTypeId))
			{
				reader.ReadProperty<DimValue>(layerPrefix + "COPTHICK",
					v => layer.Properties["Thickness"] = v);

				reader.ReadProperty<Melnotro.LayerStackManager.LayerSchema.ComponentPlacement>(layerPrefix + "COMPONENTPLACEMENT",
					v => layer.Properties["ComponentPlacement"] = v);

				reader.ReadProperty<DimValue>(layerPrefix + "PULLBACKDISTANCE",
					v => layer.Properties["PullbackDistance"] = v);

				reader.ReadProperty<Melnotro.LayerStackManager.LayerSchema.CopperOrientation>(layerPrefix + "COPPERORIENTATION",
					v => layer.Properties["CopperOrientation"] = v);
			}
			else if (layerType.IsOfType(BaseLayerSchemaTypes.DielectricLayerTypeId))
			{
				// A missing DIELTYPE gives NoDielectric, which maps to null and leaves the type
				// alone. Otherwise, if DIELTYPE maps to Prepreg and the layer's type is empty or
				// not a Prepreg type in LayerSchema, the layer becomes PrepregLayerTypeId; a type
				// that already derives from the mapped one is kept.
				var dielectricType = reader.GetProperty(layerPrefix + "DIELTYPE", RT_PCB.TDielectricType.eDielectric_NoDielectric);
				var layerTypeId = GetLayerTypeIdFromDielectricType(dielectricType);
				if (layerTypeId != null)
				{
					if(layer.TypeId.Equals(Guid.Empty) || !LayerSchema.IsTypeOfType(layer.TypeId, layerTypeId.Value))
					{
						layer.TypeId = layerTypeId.Value;
					}
				}

				reader.ReadProperty<DimValue>(layerPrefix + "DIELHEIGHT",
					v => layer.Properties["Thickness"] = v);
				reader.ReadProperty<DimValue>(layerPrefix + "DIELCONST",
					v => layer.Properties["DielectricConstant"] = v);
				reader.ReadProperty<string>(layerPrefix + "DIELMATERIAL",
					v => layer.Properties["Material"] = v);

			}

			var lsmLayerPropertyPrefx = layerPrefix + LsmLayerPropertyPrefix;
			// The $LSM$ entries are copied after the legacy keys, so they overwrite them. Values
			// are stored exactly as reader.Properties holds them, with no typed conversion.
			var lsmLayerProperties = reader.Properties.Keys.Where(x => x.StartsWith(lsmLayerPropertyPrefx));
			foreach (string lsmLayerProperty in lsmLayerProperties)
			{
				string propertyName = (lsmLayerProperty.Substring(lsmLayerPropertyPrefx.Length));
				layer.Properties[propertyName] = reader.Properties[lsmLayerProperty];
			}
		}

		private void ReadSublayers(KvlReader reader, StackupDocumentData document)
		{
			// Walks the first stack's layers by index i so the keys match those WriteSublayers
			// built from the same index.
			var masterStack = document.Stackup.Stacks.FirstOrDefault();

			foreach (var stack in document.Stackup.Stacks)
			{
				for (int i = 0; i < masterStack.Layers.Count; i++)
				{
					string key = string.Format("{0}_{1}", LayerPrefix, i);

					var masterLayer = masterStack.Layers[i];
					var layer = stack.Layers.Dictionary.GetOrDefault(masterLayer.Id);

					// In other stacks the layer is created with the master's Id and TypeId and
					// appended in master order, so every stack ends with the same layer list.
					if (layer == null)
					{
						layer = new LayerData {
							Id = masterLayer.Id,
							TypeId = masterLayer.TypeId,
						};
						stack.Layers.Add(layer);
					}

					string subkey = key + "_" + stack.Id.ToString("B").ToUpperInvariant();
					// A missing CONTEXT reads as 0, so the layer counts as enabled.
					var context = reader.GetProperty(subkey + "CONTEXT", 0);
					layer.IsEnabled = context == 0;

					ReadSublayerProperties(reader, layer, subkey);
				}
			}
		}

		/// <summary>
		/// Restores only $LSM$ overrides; WriteSublayers writes these only for stacks after the
		/// first, so master layers get nothing here.
		/// </summary>
		private void ReadSublayerProperties(KvlReader reader, LayerData layer, string sublayerPrefix)
		{
			var lsmSublayerPropertyPrefix = sublayerPrefix + LsmLayerPropertyPrefix;
			var lsmSublayerProperties = reader.Properties.Keys.Where(x => x.StartsWith(lsmSublayerPropertyPrefix));
			foreach (string lsmSublayerProperty in lsmSublayerProperties)
			{
				string propertyName = (lsmSublayerProperty.Substring(lsmSublayerPropertyPrefix.Length));
				layer.Properties[propertyName] = reader.Properties[lsmSublayerProperty];
			}
		}

		private void ReadViaSpans(KvlReader reader, StackupDocumentData document)
		{
			foreach (var stack in document.Stackup.Stacks)
			{
				for (var j = 0; j < int.MaxValue; ++j)
				{
					// The index j restarts for each stack, matching the stack-specific keys from
					// WriteViaSpans.
					string stackKey = string.Format("{0}_{1}_{2}", ViaSpanPrefix, stack.Id.ToString("B").ToUpperInvariant(), j);

					var viaSpan = new ViaSpanData();
					reader.ReadProperty<Guid>(stackKey + "ID", v => viaSpan.Id = v, Guid.Empty);
					if (viaSpan.Id.Equals(Guid.Empty))
					{
						break;
					}

					reader.ReadProperty<string>(stackKey + "NAME", v => viaSpan.AutoName = v);
					reader.ReadProperty<string>(stackKey + "CUSTOMNAME", v => viaSpan.CustomName = v);
					reader.ReadProperty<Guid>(stackKey + "FIRSTLAYERID", v => viaSpan.StartLayerId = v);
					reader.ReadProperty<Guid>(stackKey + "LASTLAYERID", v => viaSpan.StopLayerId = v);
					reader.ReadProperty<bool>(stackKey + "SYMMETRIC", v => viaSpan.IsSymmetric = v, false);
					// The fallback type is worked out when this call is made, after FIRSTLAYERID
					// and LASTLAYERID were read above. It also needs ReadSublayers to have filled
					// this stack's layers.
					reader.ReadProperty<ViaSpanType>(stackKey + "TYPE", v => viaSpan.Type = v, GetViaTypeByLayers(stack, viaSpan.StartLayerId, viaSpan.StopLayerId));

					stack.ViaSpans.Add(viaSpan);
				}
			}
		}

		private void ReadDrillSpans(KvlReader reader, StackupDocumentData document)
		{
			foreach (var stack in document.Stackup.Stacks)
			{
				for (var j = 0; j < int.MaxValue; ++j)
				{
					string stackKey = string.Format("{0}_{1}_{2}", DrillSpanPrefix, stack.Id.ToString("B").ToUpperInvariant(), j);

					var drillSpan = new DrillSpanData();
					reader.ReadProperty<Guid>(stackKey + "ID", v => drillSpan.Id = v, Guid.Empty);
					if (drillSpan.Id.Equals(Guid.Empty))
					{
						break;
					}

					reader.ReadProperty<string>(stackKey + "NAME", v => drillSpan.AutoName = v);
					reader.ReadProperty<string>(stackKey + "CUSTOMNAME", v => drillSpan.CustomName = v);
					reader.ReadProperty<Guid>(stackKey + "FIRSTLAYERID", v => drillSpan.StartLayerId = v);
					reader.ReadProperty<Guid>(stackKey + "LASTLAYERID", v => drillSpan.StopLayerId = v);
					// BACKDRILL defaults to true, so a span without that key loads as BackDrill.
					reader.ReadProperty<bool>(stackKey + "BACKDRILL", v => drillSpan.Type = v ? DrillSpanType.BackDrill : DrillSpanType.Constant, true);
					reader.ReadProperty<bool>(stackKey + "SYMMETRIC", v => drillSpan.IsSymmetric = v, false);

					stack.DrillSpans.Add(drillSpan);
				}
			}
		}

		/// <summary>
		/// Takes the foil layers in stack order. A first id not found counts as index 0 and a last
		/// id not found counts as the last index. With four copper layers, 0..3 is FullStack, 0..2
		/// or 1..3 is OutsideLayers and 1..2 is InsideLayers. With no copper layers, last becomes
		/// -1 and the result is FullStack.
		/// </summary>
		private ViaSpanType GetViaTypeByLayers(LayerStackData stack, Guid? firstLayerId, Guid? lastLayerId)
		{
			var copperIds = stack.Layers
				.Select(l => new
				{
					Id = l.Id,
					Type = LayerSchema.GetTypeMetadata(l.TypeId) ?? LayerSchema.GetTypeMetadata(BaseLayerSchemaTypes.UnknownLayerTypeId)
				})
				.Where(x => x.Type.IsOfType(StandardLayerSchemaTypes.FoilLayerTypeId))
				.Select(x => x.Id)
				.ToList();

			var firstLayer = copperIds.FirstIndexWhere(x => x == firstLayerId);
			if (firstLayer < 0)
			{
				firstLayer = 0;
			}

			var lastLayer = copperIds.LastIndexWhere(x => x == lastLayerId);
			if (lastLayer < 0)
			{
				lastLayer = copperIds.Count - 1;
			}

			if (firstLayer == 0 && lastLayer == copperIds.Count - 1)
			{
				return ViaSpanType.FullStack;
			}
			if (firstLayer == 0 || lastLayer == copperIds.Count - 1)
			{
				return ViaSpanType.OutsideLayers;
			}
			return ViaSpanType.InsideLayers;
		}

		private void ReadImpedanceProfiles(KvlReader reader, StackupDocumentData document)
		{
			for (var i = 0; i < int.MaxValue; ++i)
			{
				var key = string.Format("{0}_{1}", ImpedanceProfilePrefix, i);

				var impProfile = new ImpedanceProfileData();
				reader.ReadProperty<Guid>(key + "ID", v => impProfile.Id = v, Guid.Empty);
				if (impProfile.Id.Equals(Guid.Empty))
				{
					break;
				}

				reader.ReadProperty<string>(key + "NAME", v => impProfile.AutoName = v);
				reader.ReadProperty<string>(key + "DESCRIPTION", v => impProfile.CustomName = v);
				reader.ReadProperty<ImpedanceProfileType>(key + "TYPE", v => impProfile.Type = v);
				reader.ReadProperty<ElectricResistanceValue>(key + "IMPEDANCE", v => impProfile.Impedance = v);
				reader.ReadProperty<RelativePercentValue>(key + "TOLERANCE", v => impProfile.Tolerance = v);

				document.Stackup.ImpedanceProfiles.Add(impProfile);
			}
		}

		private void ReadTransmissionLines(KvlReader reader, StackupDocumentData document)
		{
			// Stops at the first index missing any of the layer, stack or profile ids.
			for (var i = 0; i < int.MaxValue; ++i)
			{
				var key = string.Format("{0}_{1}", TraceImpedancePrefix, i);

				var data = new TransmissionLineData();
				data.ElectricParameters = new TLElectricParameters();

				var layerId = reader.GetProperty(key + "LAYERID", Guid.Empty);
				var stackId = reader.GetProperty(key + "SUBSTACKID", Guid.Empty);
				var profileId = reader.GetProperty(key + "PROFILEID", Guid.Empty);
				if (layerId.Equals(Guid.Empty) || stackId.Equals(Guid.Empty) ||
					profileId.Equals(Guid.Empty))
				{
					break;
				}

				data.Id = new TransmissionLineId(profileId, layerId, stackId);
				// Marked enabled because WriteTransmissionLines writes enabled lines only.
				data.IsEnabled = true;

				reader.ReadProperty<bool>(key + "DIFFERENTIAL", v => data.IsDifferential = v);
				reader.ReadProperty<Guid>(key + "TOPREFID", v => data.TopRefLayerId = v);
				reader.ReadProperty<Guid>(key + "BOTREFID", v => data.BottomRefLayerId = v);

				reader.ReadProperty<LengthValue>(key + "WIDTH", v => data.TraceWidth = v);
				reader.ReadProperty<LengthValue>(key + "GAP", v => data.TraceGap = v);
				reader.ReadProperty<DimensionlessValue>(key + "ETCH", v => data.EtchFactor = v);

				// CALCMODE falls back to Subclass when missing.
				reader.ReadProperty<TLCalculationMode>(key + "CALCMODE", v => data.CalcMode = v, TLCalculationMode.Subclass);

				reader.ReadProperty<RelativePercentValue>(key + "IMPEDANCEERROR", v => data.ImpedanceError = v);

				reader.ReadProperty<string>(key + "TLTYPENAME", v => data.TLTypeName = v);
				reader.ReadProperty<bool>(key + "HASPLATING", v => data.HasPlating = v);
				reader.ReadProperty<bool>(key + "USESOLDERMASK", v => data.UseSolderMask = v);

				reader.ReadProperty<LengthValue>(key + "COATEDHEIGHT1", v => data.CoatedHeight1 = v);
				reader.ReadProperty<LengthValue>(key + "COATEDHEIGHT2", v => data.CoatedHeight2 = v);
				reader.ReadProperty<LengthValue>(key + "CLEARANCETOPLANE", v => data.ClearanceToPlane = v);

				data.ElectricParameters = new TLElectricParameters();
				ReadTLElectricParameters(reader, data.ElectricParameters, key);

				document.Stackup.TransmissionLines.Add(data);
			}
		}

		/// <summary>
		/// Reads Z, Ze, Zo, TP, L and C; each missing key leaves that parameter unset.
		/// </summary>
		private void ReadTLElectricParameters(KvlReader reader, TLElectricParameters ep, string transmissionLinePrefix)
		{
			var tlParameterKeyBase = transmissionLinePrefix + "_" + ElectricParamsPrefix + "_";
			reader.ReadProperty<ElectricResistanceValue>(tlParameterKeyBase + "Z", v => ep.Z = v);
			reader.ReadProperty<ElectricResistanceValue>(tlParameterKeyBase + "Ze", v => ep.Ze = v);
			reader.ReadProperty<ElectricResistanceValue>(tlParameterKeyBase + "Zo", v => ep.Zo = v);
			reader.ReadProperty<PropagationDelayValue>(tlParameterKeyBase + "TP", v => ep.TP = v);
			reader.ReadProperty<ElectricInductancePerUnitLengthValue>(tlParameterKeyBase + "L", v => ep.L = v);
			reader.ReadProperty<ElectricCapacitancePerUnitLengthValue>(tlParameterKeyBase + "C", v => ep.C = v);
		}

		/// <summary>
		/// Solder mask maps to the generic dielectric type. NoDielectric and any other value give
		/// null, which tells ReadLayerProperties to keep the layer's type.
		/// </summary>
		private Guid? GetLayerTypeIdFromDielectricType(RT_PCB.TDielectricType dielectricType)
		{
			switch (dielectricType)
			{
				case RT_PCB.TDielectricType.eDielectric_Core:
					return StandardLayerSchemaTypes.CoreLayerTypeId;
				case RT_PCB.TDielectricType.eDielectric_Prepreg:
					return StandardLayerSchemaTypes.PrepregLayerTypeId;
				case RT_PCB.TDielectricType.eDielectric_SolderMask:
					return BaseLayerSchemaTypes.DielectricLayerTypeId;
			}

			return (Guid?)null;
		}

		/// <summary>
		/// The checks run in this order and the first match wins; a value matching none gives the
		/// unknown layer type.
		/// </summary>
		private Guid GetLayeTypeIdFromDataIdForSave(int layerDataId)
		{
			var v7layer = V7_Layer.CreateFromIntegerForSave(layerDataId);
			if (v7layer.IsOverlayLayer())
			{
				return BaseLayerSchemaTypes.OverlayLayerTypeId;
			}
			if (v7layer.IsPasteMaskLayer())
			{
				return BaseLayerSchemaTypes.PasteMaskTypeId;
			}
			if (v7layer.IsSolderMaskLayer())
			{
				return BaseLayerSchemaTypes.SolderMaskLayerTypeId;
			}
			if (v7layer.IsSignalLayer())
			{
				return StandardLayerSchemaTypes.SignalLayerTypeId;
			}
			if (v7layer.IsInternalPlaneLayer())
			{
				return StandardLayerSchemaTypes.PlaneLayerTypeId;
			}
			if (v7layer.IsDielectricLayer())
			{
				return StandardLayerSchemaTypes.IsolationLayerTypeId;
			}
			if (v7layer.IsMechanicalLayer())
			{
				return BaseLayerSchemaTypes.MechanicalTypeId;
			}
			return BaseLayerSchemaTypes.UnknownLayerTypeId;
		}

		/// <summary>
		/// Top and bottom variants map to the same type id. Any other name gives Guid.Empty, which
		/// leaves the layer's type empty in ReadLayers.
		/// </summary>
		private Guid GetLayeTypeIdFromTypeName(string typeName)
		{
			switch (typeName)
			{
				case "DIELECTRIC":
					return StandardLayerSchemaTypes.IsolationLayerTypeId;
				case "MECHANICAL":
					return BaseLayerSchemaTypes.MechanicalTypeId;
				case "INTERNAL_PLANE":
					return StandardLayerSchemaTypes.PlaneLayerTypeId;
				case "SIGNAL":
					return StandardLayerSchemaTypes.SignalLayerTypeId;
				case "SIGNAL_BOTTOM":
					return StandardLayerSchemaTypes.SignalLayerTypeId;
				case "SIGNAL_TOP":
					return StandardLayerSchemaTypes.SignalLayerTypeId;
				case "SOLDER_MASK_BOTTOM":
					return BaseLayerSchemaTypes.SolderMaskLayerTypeId;
				case "SOLDER_MASK_TOP":
					return BaseLayerSchemaTypes.SolderMaskLayerTypeId;
				case "OVERLAY_BOTTOM":
					return BaseLayerSchemaTypes.OverlayLayerTypeId;
				case "OVERLAY_TOP":
					return BaseLayerSchemaTypes.OverlayLayerTypeId;
				case "PASTE_MASK_BOTTOM":
					return BaseLayerSchemaTypes.PasteMaskTypeId;
				case "PASTE_MASK_TOP":
					return BaseLayerSchemaTypes.PasteMaskTypeId;
			}

			return Guid.Empty;
		}
	}
}
