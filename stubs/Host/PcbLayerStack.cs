// Stand-in for the CAD host: the layer stack of the PCB editor's boards (master stack, substacks, layers, drill pairs).
using System;
using System.Collections.Generic;
using System.Linq;
using RT_PCB;
using V7_Layer = PCB.V7_Layer;

namespace Melnotro.HostStandIn
{
    /// <summary>An object the host hands out (see HostObject) under the interfaces it names.</summary>
    public interface IHostObject
    {
        Type[] HostInterfaces { get; }
    }

    public partial class PcbServer
    {
        /// <summary>The board of the open document of that path.</summary>
        public object GetPCBBoardByPath(string argPath)
        {
            return Enumerable.Range(0, GetDocumentCount()).Select(GetDocuments).OfType<PcbDocument>()
                .FirstOrDefault(d => string.Equals(d.GetFileName(), argPath, StringComparison.OrdinalIgnoreCase))?.Board;
        }

        public object LayerSet() => new PcbLayerSets();
    }

    /// <summary>
    /// The layer stack of a board: the master stack (layers from the top), its substacks and the
    /// drill layer pairs. A board file gives its layers, from the top, in lines
    /// "Layer;Kind;Name;Thickness in mils" with Kind Overlay, Paste, SolderMask, Signal, Plane, Core
    /// or Prepreg; a board without such lines has two signal layers.
    /// </summary>
    public partial class PcbBoard
    {
        private const string TwoLayerBoard = "Overlay;Top Overlay;0|Paste;Top Paste;0|SolderMask;Top Solder;0.4|Signal;Top Layer;1.4|Core;Dielectric 1;62|Signal;Bottom Layer;1.4|SolderMask;Bottom Solder;0.4|Paste;Bottom Paste;0|Overlay;Bottom Overlay;0";

        private readonly List<string[]> layerLines = new List<string[]>();
        private readonly List<PcbDrillPair> drillPairs = new List<PcbDrillPair>();
        private PcbMasterStack masterStack;
        private PcbSubstack mainStack;

        public string FileName { get; set; }

        public PcbMasterStack MasterStack
        {
            get
            {
                if (masterStack == null)
                {
                    BuildLayerStack(layerLines.Count > 0 ? layerLines : TwoLayerBoard.Split('|').Select(l => l.Split(';')).ToList());
                }
                return masterStack;
            }
        }

        public PcbSubstack MainStack => MasterStack == null ? null : mainStack;

        public IReadOnlyList<PcbDrillPair> DrillPairs => drillPairs;

        /// <summary>A "Layer" line of the board file (its fields after "Layer").</summary>
        public void AddLayerLine(string[] fields) => layerLines.Add(fields);

        private void BuildLayerStack(List<string[]> rows)
        {
            masterStack = new PcbMasterStack();
            mainStack = new PcbSubstack(masterStack, Guid.NewGuid()) { Name = "Board Layer Stack", Type = TLayerStackType.eLayerStack_Normal };
            masterStack.Substacks.Add(mainStack);
            var signals = rows.Count(r => r[0] == "Signal");
            int signal = 0, plane = 0, dielectric = 0;
            foreach (var row in rows)
            {
                // Outer layers above the first signal layer are the top ones.
                var isTop = signal == 0;
                V7_Layer v7;
                switch (row[0])
                {
                    case "Overlay": v7 = isTop ? V7_Layer.TopOverlay() : V7_Layer.BottomOverlay(); break;
                    case "Paste": v7 = isTop ? V7_Layer.TopPaste() : V7_Layer.BottomPaste(); break;
                    case "SolderMask": v7 = isTop ? V7_Layer.TopSolder() : V7_Layer.BottomSolder(); break;
                    case "Signal":
                        signal++;
                        v7 = signal == 1 ? V7_Layer.TopLayer() : signal == signals ? V7_Layer.BottomLayer() : V7_Layer.SignalLayer((ulong)signal);
                        break;
                    case "Plane": v7 = V7_Layer.InternalPlaneLayer((ulong)++plane); break;
                    default: v7 = V7_Layer.DielectricLayer((ulong)++dielectric); break;
                }
                var layer = masterStack.CreateLayer(v7.Data);
                layer.Name = row[1];
                layer.Thickness = (int)Math.Round(double.Parse(row[2], System.Globalization.CultureInfo.InvariantCulture) * PcbLayer.CoordsPerMil);
                layer.DielectricType = row[0] == "Prepreg" ? TDielectricType.ePrePreg : layer.DielectricType;
                masterStack.InsertOnBottom(layer);
                masterStack.EnableLayer(mainStack, layer);
            }
        }

        public string GetState_FileName() => FileName;
        public bool GetState_IsLibrary() => false;
        public TUnit GetState_DisplayUnit() => TUnit.eImperial;
        public IntPtr I_ObjectAddress() => new IntPtr(GetHashCode());
        public object GetState_MasterStack() => MasterStack;
        public object GetState_LayerStack() => MainStack;
        public object GetState_BoardOutline() => null;

        public int GetState_DrillLayerPairsCount() => drillPairs.Count;
        public object GetState_LayerPair(int argI) => drillPairs[argI];
        public void DeleteLayerPair(int argI) => drillPairs.RemoveAt(argI);

        public object AddLayerPairEx(Basic.TV7_Layer argV7_l1, Basic.TV7_Layer argV7_l2, TDrillLayerPairType argDrillPairType)
        {
            var pair = new PcbDrillPair(MasterStack.Find(argV7_l1.ID), MasterStack.Find(argV7_l2.ID), argDrillPairType);
            drillPairs.Add(pair);
            return pair;
        }

        // The board holds no primitives (tracks, vias, regions): its iterators find none, and so
        // no layer is used by primitives.
        public object BoardIterator_Create() => new PcbBoardIterator();
        public void BoardIterator_Destroy(ref object argIterator) => argIterator = null;
        public int UnionManager_ItemsCount() => 0;

        public void BeginModify()
        {
        }

        public void EndModify() => MasterStack.Changed();

        public void UpdateDataAfterLayersChanged(bool argValue0)
        {
        }

        public void ViewManager_UpdateLayerTabs()
        {
        }

        public void ViewManager_UpdateViews()
        {
        }

        public void ViewManager_FullUpdate()
        {
        }
    }

    public class PcbMasterStack : IHostObject
    {
        private int stateId;

        public Type[] HostInterfaces => new[] { typeof(IPCB_MasterLayerStack2) };

        public List<PcbLayer> Layers { get; } = new List<PcbLayer>();

        public List<PcbSubstack> Substacks { get; } = new List<PcbSubstack>();

        public string CustomData { get; private set; }

        public void Changed() => stateId++;

        public PcbLayer Find(uint v7Id) => Layers.FirstOrDefault(l => l.V7.ID == v7Id);

        public int StateID() => stateId;
        public string GetState_CustomData() => CustomData;
        public void SetState_CustomData(string argValue) => CustomData = argValue;

        public object Iterator() => new PcbLayerIterator(Layers);
        public object Iterator(TLayerClassID argT) => new PcbLayerIterator(Layers);

        public int SubstackCount() => Substacks.Count;
        public object GetState_Substacks(int argIndex) => Substacks[argIndex];
        public object GetSubstack(string argSubstackID) => Substacks.FirstOrDefault(s => string.Equals(s.Id(), argSubstackID, StringComparison.OrdinalIgnoreCase));
        public bool RemoveSubstack(object argSubstack) => Substacks.Remove((PcbSubstack)argSubstack);

        public object CreateSubstackWithId(string argId)
        {
            var substack = new PcbSubstack(this, new Guid(argId)) { Type = TLayerStackType.eLayerStack_Temp };
            Substacks.Add(substack);
            return substack;
        }

        public void ClearAllPhysicalLayers()
        {
            Layers.Clear();
            Substacks.ForEach(s => s.Enabled.Clear());
        }

        public PcbLayer CreateLayer(Basic.TV7_Layer argLayer) => CreateLayerWithId(argLayer, Guid.NewGuid().ToString("B").ToUpperInvariant());
        public PcbLayer CreateLayerWithId(Basic.TV7_Layer argLayer, string argLayerID) => new PcbLayer(argLayer, argLayerID);

        public object InsertOnTop(object argLayer)
        {
            Layers.Insert(0, (PcbLayer)argLayer);
            return argLayer;
        }

        public object InsertOnBottom(object argLayer)
        {
            Layers.Add((PcbLayer)argLayer);
            return argLayer;
        }

        public void EnableLayer(object argSubstack, object argLayer) => ((PcbSubstack)argSubstack).Enabled.Add((PcbLayer)argLayer);
        public void DisableLayer(object argSubstack, object argLayer) => ((PcbSubstack)argSubstack).Enabled.Remove((PcbLayer)argLayer);

        /// <summary>The thickness from the top of the start layer to the bottom of the end layer.</summary>
        public int MeasureLayerDistance(object argStartLayer, object argEndLayer)
        {
            int start = Layers.IndexOf((PcbLayer)argStartLayer), end = Layers.IndexOf((PcbLayer)argEndLayer);
            return Layers.Skip(Math.Min(start, end)).Take(Math.Abs(end - start) + 1).Sum(l => l.Thickness);
        }

        public int GetImpedanceProfileCount() => 0;
    }

    public class PcbSubstack : IHostObject
    {
        private readonly PcbMasterStack master;
        private readonly string id;

        public PcbSubstack(PcbMasterStack master, Guid id)
        {
            this.master = master;
            this.id = id.ToString("B").ToUpperInvariant();
        }

        public Type[] HostInterfaces => new[] { typeof(IPCB_LayerStack) };

        public HashSet<PcbLayer> Enabled { get; } = new HashSet<PcbLayer>();
        public string Name { get; set; }
        public TLayerStackType Type { get; set; }
        public bool IsFlex { get; set; }
        public bool IsService { get; set; }

        public string Id() => id;
        public string GetState_Name() => Name;
        public void SetState_Name(string argValue) => Name = argValue;
        public TLayerStackType GetState_LayerStackType() => Type;
        public void SetState_LayerStackType(TLayerStackType argValue) => Type = argValue;
        public bool GetState_IsFlex() => IsFlex;
        public void SetState_IsFlex(bool argValue) => IsFlex = argValue;
        public bool GetState_IsService() => IsService;
        public void SetState_IsService(bool argValue) => IsService = argValue;

        /// <summary>The master stack's layers that are enabled on this substack, from the top.</summary>
        public object Iterator() => new PcbLayerIterator(master.Layers.Where(Enabled.Contains));
    }

    public class PcbLayerIterator : IHostObject
    {
        private IEnumerable<PcbLayer> layers;
        private IEnumerator<PcbLayer> position;

        public PcbLayerIterator(IEnumerable<PcbLayer> layers)
        {
            this.layers = layers;
        }

        public Type[] HostInterfaces => new[] { typeof(IPCB_LayerObjectIterator) };

        public void SetBeforeFirst() => position = layers.ToList().GetEnumerator();
        public bool Next() => position.MoveNext();
        public object LayerObject() => position.Current;

        public object AddFilter_ElectricalLayers()
        {
            var source = layers;
            layers = source.Where(l => new V7_Layer(l.V7).IsElectricalLayer());
            return this;
        }
    }

    /// <summary>
    /// One layer of the master stack; what it offers (signal, plane, dielectric, mask) follows
    /// from its V7 layer id. Lengths are board coordinates, 10000 a mil.
    /// </summary>
    public class PcbLayer : IHostObject
    {
        public const double CoordsPerMil = 10000;

        private readonly string id;
        private readonly string kind;

        public PcbLayer(Basic.TV7_Layer v7, string id)
        {
            V7 = v7;
            this.id = id;
            var layer = new V7_Layer(v7);
            kind = layer.IsSignalLayer() ? "Signal" : layer.IsInternalPlaneLayer() ? "Plane" : layer.IsSolderMaskLayer() ? "SolderMask"
                : layer.IsPasteMaskLayer() ? "Paste" : layer.IsOverlayLayer() ? "Overlay" : "Core";
            DielectricType = kind == "SolderMask" ? TDielectricType.eDielectric_SolderMask : TDielectricType.eCore;
        }

        public Basic.TV7_Layer V7 { get; }
        public string Name { get; set; }
        public int Thickness { get; set; }
        public string Material { get; set; }
        public double DielectricConstant { get; set; } = 4.2;
        public double LossTangent { get; set; }
        public TDielectricType DielectricType { get; set; }
        public TComponentPlacementType ComponentPlacement { get; set; }
        public TCopperOrientation CopperOrientation { get; set; }
        public int PullBackDistance { get; set; }
        public int Expansion { get; set; }
        public bool IsAdditive { get; set; }
        public double Resistivity { get; set; }

        /// <summary>The kind as a board file names it (a dielectric by its type).</summary>
        public string Kind => kind == "Core" && DielectricType == TDielectricType.ePrePreg ? "Prepreg" : kind;

        public Type[] HostInterfaces
        {
            get
            {
                var common = new[] { typeof(IPCB_LayerObject2), typeof(IPCB_PhysicalLayer2) };
                switch (kind)
                {
                    case "Signal": return common.Concat(new[] { typeof(IPCB_SignalLayer), typeof(IPCB_ElectricalLayer2) }).ToArray();
                    case "Plane": return common.Concat(new[] { typeof(IPCB_InternalPlane), typeof(IPCB_ElectricalLayer2) }).ToArray();
                    case "SolderMask": return common.Concat(new[] { typeof(IPCB_SolderMaskLayer) }).ToArray();
                    case "Core": return common.Concat(new[] { typeof(IPCB_DielectricLayer) }).ToArray();
                    default: return common;
                }
            }
        }

        public Basic.TV7_Layer V7_LayerID() => V7;
        public string Id() => id;
        public IntPtr I_ObjectAddress() => new IntPtr(GetHashCode());
        public string GetState_LayerName() => Name;
        public void SetState_LayerName(string argValue) => Name = argValue;
        public bool GetState_UsedByPrims() => false;

        public int GetState_DielectricHeight() => Thickness;
        public void SetState_DielectricHeight(int argValue) => Thickness = argValue;
        public int GetState_CopperThickness() => Thickness;
        public void SetState_CopperThickness(int argValue) => Thickness = argValue;
        public string GetState_DielectricMaterial() => Material;
        public void SetState_DielectricMaterial(string argValue) => Material = argValue;
        public double GetState_DielectricConstant() => DielectricConstant;
        public void SetState_DielectricConstant(double argValue) => DielectricConstant = argValue;
        public void SetState_DielectricLossTangent(double argValue) => LossTangent = argValue;
        public TDielectricType GetState_DielectricType() => DielectricType;
        public void SetState_DielectricType(TDielectricType argValue) => DielectricType = argValue;
        public TComponentPlacementType GetState_ComponentPlacement() => ComponentPlacement;
        public void SetState_ComponentPlacement(TComponentPlacementType argValue) => ComponentPlacement = argValue;
        public void SetState_CopperOrientation(TCopperOrientation argValue) => CopperOrientation = argValue;
        public int GetState_PullBackDistance() => PullBackDistance;
        public void SetState_PullBackDistance(int argValue) => PullBackDistance = argValue;
        public int GetState_GetExpansion() => Expansion;
        public void SetState_SetExpansion(int argValue) => Expansion = argValue;
        public bool GetIsAdditiveLayer() => IsAdditive;
        public void SetIsAdditiveLayer(bool argValue) => IsAdditive = argValue;
        public double GetElectricalResistivity() => Resistivity;
        public void SetElectricalResistivity(double argValue) => Resistivity = argValue;
    }

    /// <summary>A drill layer pair (a via span or back drill) and the substacks it is used on.</summary>
    public class PcbDrillPair : IHostObject
    {
        private readonly List<string> substacks = new List<string>();

        public PcbDrillPair(PcbLayer start, PcbLayer stop, TDrillLayerPairType type)
        {
            Start = start;
            Stop = stop;
            Type = type;
        }

        public Type[] HostInterfaces => new[] { typeof(IPCB_DrillLayerPair) };

        public PcbLayer Start { get; }
        public PcbLayer Stop { get; }
        public TDrillLayerPairType Type { get; }

        public object GetState_StartLayer() => Start;
        public object GetState_StopLayer() => Stop;
        public TDrillLayerPairType GetState_DrillLayerPairType() => Type;
        public bool GetState_IsBackdrill() => Type == TDrillLayerPairType.eBackDrillLayerPairType;
        public string Substacks_ToString() => string.Join("|", substacks);
        public void AddToSubstack(string argSubstackId) => substacks.Add(argSubstackId);
        public void DeleteFromAllSubstacks() => substacks.Clear();
    }

    /// <summary>Walks the board's primitives; the stand-in board has none.</summary>
    public class PcbBoardIterator : IHostObject
    {
        public Type[] HostInterfaces => new[] { typeof(IPCB_BoardIterator) };

        public void AddFilter_ObjectSet(TObjectSet argObjectSet)
        {
        }

        public void AddFilter_LayerSet(object argLayerSet)
        {
        }

        public void AddFilter_AllLayers()
        {
        }

        public void SetState_FilterAll()
        {
        }

        public void AddFilter_Method(TIterationMethod argMethod)
        {
        }

        public object FirstPCBObject() => null;
        public object NextPCBObject() => null;
    }

    /// <summary>The layer sets iterators filter by (the board has no primitives to filter).</summary>
    public class PcbLayerSets : IHostObject
    {
        public Type[] HostInterfaces => new[] { typeof(IPCB_LayerSetUtils) };

        public object SignalLayers() => new PcbLayerSet();
        public object InternalPlaneLayers() => new PcbLayerSet();
    }

    public class PcbLayerSet : IHostObject
    {
        public Type[] HostInterfaces => new[] { typeof(IPCB_LayerSet) };
    }
}
