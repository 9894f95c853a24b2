/*
 * Presents a net through INetProperties: global and local names, the net's parameters split into
 * plain parameters, rules and classes, power and high-speed flags, net color and an editable
 * parameter set. It is built from one object occurrence, the net that occurrence belongs to, and
 * the flattened document that owns the net. The three parameter lists and the parameter set are
 * built lazily on first access. The local name and the differential-pair name are cached in fields
 * on their first call. Color changes are not applied here; they are sent as a NetColors server
 * command aimed at a connection link on the occurrence's schematic.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Remote;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;
using RT_PropertiesDataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Rt_Schematic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;

namespace Melnotro.Sch.Compilation.Adapters.PropertiesDataModel
{
    public class NetPropertiesAdapter : INetProperties
    {
        private readonly ObjectInfo objectOccurrence;
        private readonly NetAdapter baseNet;
        private readonly DocumentFlattenedAdapter ownerDocument;
        /// <summary>
        /// Each Lazy runs its collector once, on first access through the Get methods.
        /// </summary>
        private readonly Lazy<IReadOnlyList<ParameterPropertiesAdapter>> parameters;
        private readonly Lazy<IReadOnlyList<ParameterPropertiesAdapter>> rules;
        private readonly Lazy<IReadOnlyList<ParameterPropertiesAdapter>> classes;
        private readonly Lazy<SCHInterfaces.IParameterSet> parameterSet;

        /// <summary>
        /// A null value means not yet computed. A computed empty string is non-null, so ??= keeps
        /// it and does not compute again.
        /// </summary>
        private string localName;
        private string differentialPairName;

        public NetPropertiesAdapter(ObjectInfo objectOccurrence, NetAdapter baseNet, DocumentFlattenedAdapter ownerDocument)
        {
            this.objectOccurrence = objectOccurrence;
            this.baseNet = baseNet;
            this.ownerDocument = ownerDocument;
            parameters = new Lazy<IReadOnlyList<ParameterPropertiesAdapter>>(CollectParameters);
            rules = new Lazy<IReadOnlyList<ParameterPropertiesAdapter>>(CollectRules);
            classes = new Lazy<IReadOnlyList<ParameterPropertiesAdapter>>(CollectClasses);
            parameterSet = new Lazy<SCHInterfaces.IParameterSet>(FindParameterSet);
        }

        public NetAdapter GetBaseNet() => baseNet;

        /// <summary>
        /// An override name wins only when it is non-empty; otherwise the signal's full name is
        /// used.
        /// </summary>
        private static string GetFullNetNameToUse(NetAdapter net)
        {
            return string.IsNullOrEmpty(net.OverrideNetName)
                ? net.Signal.FullNameInfo.FullName
                : net.OverrideNetName;
        }
        
        /// <summary>
        /// Plain parameters are those whose name ParameterUtils does not treat as a directive
        /// parameter name.
        /// </summary>
        private IReadOnlyList<ParameterPropertiesAdapter> CollectParameters() =>
            CollectSpecificParameters(baseNetParam => !ParameterUtils.IsDirectiveParameterName(baseNetParam.DM_Name()));
        
        /// <summary>
        /// The name match ignores case, so "rule" and "RULE" both count as rules.
        /// </summary>
        private IReadOnlyList<ParameterPropertiesAdapter> CollectRules()
            => CollectSpecificParameters(baseNetParam => "Rule".Equals(baseNetParam.DM_Name(), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Net-class and differential-pair-class parameters share one list.
        /// </summary>
        private IReadOnlyList<ParameterPropertiesAdapter> CollectClasses() =>
            CollectSpecificParameters(baseNetParam =>
                "ClassName".Equals(baseNetParam.DM_Name(), StringComparison.OrdinalIgnoreCase) ||
                "DifferentialPairClassName".Equals(baseNetParam.DM_Name(), StringComparison.OrdinalIgnoreCase));
        
        /// <summary>
        /// Keeps the base net's parameter order and wraps each match in a new
        /// ParameterPropertiesAdapter, which may rename it. If nothing matches, the result is an
        /// empty list.
        /// </summary>
        private IReadOnlyList<ParameterPropertiesAdapter> CollectSpecificParameters(Predicate<ParameterAdapter> predicate)
        {
            var filteredParameters = new List<ParameterPropertiesAdapter>();
            foreach (var baseNetParam in baseNet.GetParameters().Where(baseNetParam => predicate(baseNetParam)))
            {
                filteredParameters.Add(new ParameterPropertiesAdapter(baseNetParam));
            }

            return filteredParameters;
        }

        /// <summary>
        /// Takes the first directive that is not a current or power probe, lies in no blanket and
        /// has exactly one connection. It returns that directive's schematic owner as an
        /// IParameterSet. The result is null when no directive qualifies or the owner is not a
        /// parameter set.
        /// </summary>
        private SCHInterfaces.IParameterSet FindParameterSet()
        {
            var netItemDirectiveAdapter = baseNet.GetDirectiveObjects().FirstOrDefault(netItem =>
                !UDMUtils.IsCurrentOrPowerProbe(netItem) && netItem.DirectiveObject.GetBlanketsIds().Count == 0 && netItem.DirectiveObject.GetConnectionsIds().Count == 1);
            return netItemDirectiveAdapter?.DirectiveObject.SchData?.GetOwner() as SCHInterfaces.IParameterSet;
        }
        
        /// <summary>
        /// Looks up the logical document for the occurrence's schematic file and finds the matching
        /// occurrence there. It then takes the net for that occurrence's global signal id: a
        /// harness net when a harness entries path is present, otherwise an ordinary net. If any of
        /// these steps finds nothing, the result is an empty string.
        /// </summary>
        private string CalculateLocalName()
        {
            var localName = string.Empty;
            if (ownerDocument.Project.GetDocumentByPath(objectOccurrence.Value.GetSchematicFilePath()) is DocumentLogicalAdapter occurrenceSheetDocument)
            {
                var matchingObjectOccurrence = occurrenceSheetDocument.GetMatchingObjectOccurrence(objectOccurrence);
                if (matchingObjectOccurrence != null)
                {
                    var netItemLayer3Id = matchingObjectOccurrence.GlobalSignal.Id;
                    
                    NetAdapter net;
                    if (matchingObjectOccurrence.HarnessEntriesPath != null)
                    {
                        net = occurrenceSheetDocument.GetHarnessNet(netItemLayer3Id);
                    }
                    else
                    {
                        net= occurrenceSheetDocument.GetNet(netItemLayer3Id);
                    }
                    
                    if (net is not null)
                    {
                        localName = GetFullNetNameToUse(net);
                    }
                }
            }

            return localName;
        }
        
        /// <summary>
        /// Uses the name of whatever the flattened document returns as the differential pair for
        /// this net's id. The result is an empty string when it returns null.
        /// </summary>
        private string CalculateDifferentialPairName()
        {
            var differentialPairName = string.Empty;
            var isFavorNegativeNet = ownerDocument.GetDifferentialPair(baseNet.Id);
            if (isFavorNegativeNet is not null)
            {
                differentialPairName = isFavorNegativeNet.DM_Name();
            }

            return differentialPairName;
        }
        
        /// <summary>
        /// If no connection link is found on the occurrence's schematic, no command is sent, so the
        /// color setters then have no effect.
        /// </summary>
        private void LaunchNetColorsCommand(string mainCommandParameter)
        {
            var connectionLinkOccurrence = GetConnectionLinkOccurrenceForNetColors();
            if (connectionLinkOccurrence != null)
            {
                var location = GetHitLocation(connectionLinkOccurrence);
                var type = connectionLinkOccurrence.Type;
                var path = connectionLinkOccurrence.Value.GetSchematicFilePath();
                
                // The location is the link's first active junction, or the default Point when it
                // has none.
                SchServerCommands.NetColors(mainCommandParameter, location, type, path);
            }
        }

        /// <summary>
        /// Uses the occurrence itself when it is a connection link. Otherwise it takes the first
        /// connection-link occurrence of the net's signal on the same schematic file, comparing
        /// paths case-insensitively. The result is null if there is none.
        /// </summary>
        private ObjectInfo GetConnectionLinkOccurrenceForNetColors()
        {
            ObjectInfo connectionLinkOccurrence;
            if (objectOccurrence.Value is ConnectionLink)
            {
                connectionLinkOccurrence = objectOccurrence;
            }
            else
            {
                var schFilePath = objectOccurrence.Value.GetSchematicFilePath();
                connectionLinkOccurrence = baseNet.Signal.Objects.FirstOrDefault(objOccurrence => 
                    objOccurrence.Value is ConnectionLink connectionLink &&
                    connectionLink.GetSchematicFilePath().Equals(schFilePath, StringComparison.OrdinalIgnoreCase));
            }

            return connectionLinkOccurrence;
        }

        private Point GetHitLocation(ObjectInfo connectionLinkOccurrence)
        {
            if (connectionLinkOccurrence.Value is ConnectionLink connectionLink)
            {
                var schematic = connectionLink.GetSchematic(ownerDocument.Project.Schematics);
                var firstConnectedLogicalJunction =
                    connectionLink.GetJunctionsActive(schematic).FirstOrDefault();
                if (firstConnectedLogicalJunction != null)
                {
                    return firstConnectedLogicalJunction.Location;
                }
            }
                
            return default;
        }
        
        public string GetGlobalName() => GetFullNetNameToUse(baseNet);

        public string GetLocalName() => localName ??= CalculateLocalName();

        /// <summary>
        /// Parses "key=value|key=value" text and returns the trimmed value of the first key that
        /// equals name exactly, with case counted and the key not trimmed. A key must be non-empty,
        /// so "=x" is skipped. Null text or no match gives null. Example: "RULEKIND=SupplyNets|X=1"
        /// with name "RULEKIND" gives "SupplyNets".
        /// </summary>
        private string GetParamValueString(string text, string name)
        {
            if (text == null)
            {
                return null;
            }

            foreach (var paramStr in text.Split('|'))
            {
                var indexEqualSign = paramStr.IndexOf('=');
                if (indexEqualSign > 0 && paramStr.Substring(0, indexEqualSign).Equals(name))
                {
                    return paramStr.Substring(indexEqualSign + 1).Trim();
                }
            }
            
            return null;
        }

        /// <summary>
        /// A net is a power net when any rule's RULEKIND value is SupplyNets, compared without
        /// case.
        /// </summary>
        public bool IsPowerNet() => GetRuleByRuleKind("SupplyNets") != null;

        public bool IsHighSpeedNet() => GetRuleByRuleKind("SignalStimulus") != null;

        /// <summary>
        /// Reads the text of the rule's underlying schematic parameter. A rule whose parameter is
        /// not an ISchParameter yields null text and never matches.
        /// </summary>
        private ParameterPropertiesAdapter GetRuleByRuleKind(string ruleKind)
        {
            return rules.Value.FirstOrDefault(r =>
                string.Equals(
                    GetParamValueString((r.GetParameter() as SCHInterfaces.ISchParameter)?.GetState_Text(), "RULEKIND"),
                    ruleKind,
                    StringComparison.OrdinalIgnoreCase)
            );
        }

        public string GetDifferentialPairName() => differentialPairName ??= CalculateDifferentialPairName();

        public IParameterProperties GetParameter(int index) => parameters.Value[index];

        public int GetParametersCount() => parameters.Value.Count;

        public IParameterProperties GetRule(int index) => rules.Value[index];

        public int GetRulesCount() => rules.Value.Count;

        public IParameterProperties GetClass(int index) => classes.Value[index];

        public int GetClassesCount() => classes.Value.Count;

        /// <summary>
        /// Takes the first line of the net whose connection lies on the occurrence's schematic file
        /// and asks the owning document for that object's underline drawing color. The result is 0
        /// when no such line exists or its owner is not a graphical object.
        /// </summary>
        public uint GetNetColor()
        {
            var objectSchFilePath = objectOccurrence.Value.GetSchematicFilePath();
            var connection = baseNet.GetLines()
                .FirstOrDefault(line => line.Connection.GetSchematicFilePath().Equals(objectSchFilePath, StringComparison.OrdinalIgnoreCase))
                ?.Connection;
            return (connection?.SchData.GetOwner() as SCHInterfaces.IGraphicalObject)?.GetOwnerDocumentExt()
                .Get_UnderlineColorForDrawing((SCHInterfaces.IGraphicalObject)connection.SchData.GetOwner()) ?? 0;
        }

        /// <summary>
        /// The index becomes the command parameter text, so 3 is sent as "NetColorIndex=3".
        /// </summary>
        public void SetNetColor(uint netColorIndex) =>
            LaunchNetColorsCommand($"NetColorIndex={netColorIndex}");
        
        public void SetCustomNetColor(uint customNetColor) =>
            LaunchNetColorsCommand($"CustomNetColor={customNetColor}");
        
        public void ClearNetColor() => LaunchNetColorsCommand("NetColor=Clear");

        public object GetParameterSet() => parameterSet.Value;
    }
}
