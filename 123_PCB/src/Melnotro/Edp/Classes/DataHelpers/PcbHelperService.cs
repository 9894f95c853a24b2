/*
 * Read-only queries against a PCB board, plus two commands that open dialogs. The class-name
 * methods walk every class object on the board with a board iterator and join the display names of
 * the matching classes. When nothing matches, they return "N/A". The layer methods each walk one
 * of the board's layer iterators and keep the layers that are not forbidden by the view
 * configuration. GetLayersInDisplayOrder joins three of these lists. COM objects obtained along
 * the way are wrapped in ComObjectReleaser, and board iterators are destroyed in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Edp.Interfaces.DataHelpers;
using Basic;
using GraphicalViewConfigurationInterface;
using PCBInterfaces;
using RT_PCB;

namespace Melnotro.Edp.Classes.DataHelpers
{
    public class PcbHelperService : IPcbHelperService
    {
        /// <summary>
        /// Returned instead of an empty string whenever no class name is found or an input is null.
        /// </summary>
        private const string NotAvailable = "N/A";

        /// <summary>
        /// Returns the display names of the non-super net classes that contain the net, joined with
        /// ", " in iterator order. For example, membership in "Power" and "HighSpeed" gives "Power,
        /// HighSpeed". No membership gives "N/A".
        /// </summary>
        public string GetClassNamesForNet(IPCB_Net net, IPCB_Board board)
        {
            string result = null;
            if (net != null && board != null)
            {
                IList<string> classNames = new List<string>();
                var iterator = board.BoardIterator_Create();
                try
                {
                    // Restricting the iterator to class objects on all layers makes it visit every
                    // class defined on the board once.
                    iterator.AddFilter_ObjectSet(new TObjectSet(new[] { TObjectId.eClassObject }));
                    iterator.AddFilter_AllLayers();
                    var primitive = iterator.FirstPCBObject();
                    using (var primitiveReleaser = new ComObjectReleaser(primitive))
                    {
                        while (primitive != null)
                        {
                            using (var primitiveReleaser2 = new ComObjectReleaser(primitive))
                            {
                                var obj = primitive as IPCB_ObjectClass2;
                                if (obj != null)
                                {
                                    using (var objectReleaser = new ComObjectReleaser(obj))
                                    {
                                        // Only net classes are considered, and super classes are
                                        // skipped, so only explicitly defined classes are
                                        // reported.
                                        if (obj.GetState_MemberKind() == TClassMemberKind.eClassMemberKind_Net)
                                        {
                                            if (!obj.GetState_SuperClass())
                                            {
                                                if (obj.IsMember_IPCB_ObjectClass2((IPCB_Primitive)net))
                                                {
                                                    classNames.Add(obj.GetState_DisplayName());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The next object is fetched after the current one's releaser has been
                            // disposed at the end of the using block.
                            primitive = iterator.NextPCBObject();
                        }
                    }
                }
                finally
                {
                    // Destroying the iterator in finally frees it even if a COM call inside the
                    // loop throws.
                    board.BoardIterator_Destroy(ref iterator);
                }

                // An empty list joins to an empty string, which the check below turns into "N/A".
                result = string.Join(", ", classNames);
            }

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return NotAvailable;
        }

        /// <summary>
        /// Same walk as GetClassNamesForNet, but for any member kind. Super classes are excluded
        /// unless addSuperClasses is true, in which case, for example, a component in both a user
        /// class and a super class reports both names.
        /// </summary>
        public string GetClassNamesForPrimitive(IPCB_Primitive primitive, TClassMemberKind memberKind, IPCB_Board board, bool addSuperClasses = false)
        {
            string result = null;
            if (primitive != null && board != null)
            {
                IList<string> classNames = new List<string>();
                var iterator = board.BoardIterator_Create();
                try
                {
                    iterator.AddFilter_ObjectSet(new TObjectSet(new[] { TObjectId.eClassObject }));
                    iterator.AddFilter_AllLayers();
                    var iPrimitive = iterator.FirstPCBObject();
                    using (var primitiveReleaser = new ComObjectReleaser(iPrimitive))
                    {
                        while (iPrimitive != null)
                        {
                            using (var primitiveReleaser2 = new ComObjectReleaser(iPrimitive))
                            {
                                var obj = iPrimitive as IPCB_ObjectClass2;
                                if (obj != null)
                                {
                                    using (var objectReleaser = new ComObjectReleaser(obj))
                                    {
                                        if (obj.GetState_MemberKind() == memberKind)
                                        {
                                            // With addSuperClasses false, this keeps only classes
                                            // whose super-class flag is off.
                                            if (addSuperClasses || !obj.GetState_SuperClass())
                                            {
                                                if (obj.IsMember_IPCB_ObjectClass2(primitive))
                                                {
                                                    classNames.Add(obj.GetState_DisplayName());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            iPrimitive = iterator.NextPCBObject();
                        }
                    }
                }
                finally
                {
                    board.BoardIterator_Destroy(ref iterator);
                }

                result = string.Join(", ", classNames);
            }

            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return NotAvailable;
        }

        /// <summary>
        /// Lists the board's signal layers, leaving out any layer that the graphical view
        /// configuration lists as forbidden. If the board has no configuration of that interface,
        /// every signal layer is returned.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetSignalLayers(IPCB_Board board)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            var layerIterator = board.SignalLayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    // The configuration is read again for every layer. A null result, or one not
                    // implementing IPCBGraphicalViewConfiguration1, disables the filter.
                    var config = (board as IPCB_Board2).GetState_GraphicalViewConfiguration() as IPCBGraphicalViewConfiguration1;
                    if (config == null || !config.GetState_ForbiddenLayers().Contains(layerIterator.LayerObject().V7_LayerID()))
                    {
                        result.Add(layerIterator.LayerObject());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetSignalLayers, applied to the internal plane layer iterator.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetInternalPlaneLayers(IPCB_Board board)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            var layerIterator = board.InternalPlaneLayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var config = (board as IPCB_Board2).GetState_GraphicalViewConfiguration() as IPCBGraphicalViewConfiguration1;
                    if (config == null || !config.GetState_ForbiddenLayers().Contains(layerIterator.LayerObject().V7_LayerID()))
                    {
                        result.Add(layerIterator.LayerObject());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetSignalLayers, applied to the electrical layer iterator.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetElectricalLayers(IPCB_Board board)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            var layerIterator = board.ElectricalLayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var config = (board as IPCB_Board2).GetState_GraphicalViewConfiguration() as IPCBGraphicalViewConfiguration1;
                    if (config == null || !config.GetState_ForbiddenLayers().Contains(layerIterator.LayerObject().V7_LayerID()))
                    {
                        result.Add(layerIterator.LayerObject());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetSignalLayers, applied to the mechanical layer iterator.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetMechanicalLayers(IPCB_Board board)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            var layerIterator = board.MechanicalLayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var config = (board as IPCB_Board2).GetState_GraphicalViewConfiguration() as IPCBGraphicalViewConfiguration1;
                    if (config == null || !config.GetState_ForbiddenLayers().Contains(layerIterator.LayerObject().V7_LayerID()))
                    {
                        result.Add(layerIterator.LayerObject());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Yields mechanical layers, including non-editable ones, whose enabled flag is off.
        /// Because this is an iterator, the null check and the iteration run only when the result
        /// is enumerated. The layer iterator is released when enumeration finishes or the
        /// enumerator is disposed.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetFreeMechanicalLayers(IPCB_Board board)
        {
            if (board == null)
            {
                yield break;
            }

            var layerIterator = board.LayerIterator_IncludeNonEditable();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var layerObject = layerIterator.LayerObject() as IPCB_MechanicalLayer;
                    if (layerObject != null && !layerObject.GetState_MechLayerEnabled())
                    {
                        yield return layerObject;
                    }
                }
            }
        }

        /// <summary>
        /// The order is electrical, then mechanical, then misc layers. Forbidden layers are dropped
        /// from the first two groups, and the keepout layer appears only when includeKeepout is
        /// true.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetLayersInDisplayOrder(IPCB_Board board, bool includeKeepout = false)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            result.AddRange(GetElectricalLayers(board));
            result.AddRange(GetMechanicalLayers(board));
            result.AddRange(GetMiscLayers(board, includeKeepout));
            return result;
        }

        /// <summary>
        /// Misc layers are matched by their V6 layer ID. The keepout layer is skipped unless
        /// includeKeepout is set.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> GetMiscLayers(IPCB_Board board, bool includeKeepout = false)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_LayerObject>();
            }

            List<IPCB_LayerObject> result = new List<IPCB_LayerObject>();
            var layerIterator = board.LayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.AddFilter_MiscLayers();
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var layerObject = layerIterator.LayerObject();
                    if (includeKeepout || layerObject.V6_LayerID() != TV6_Layer.eKeepOutLayer)
                    {
                        result.Add(layerObject);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first misc layer whose V6 ID is the keepout layer, or null if the board is
        /// null or has no such layer.
        /// </summary>
        public IPCB_LayerObject GetKeepoutLayer(IPCB_Board board)
        {
            if (board == null)
            {
                return null;
            }

            var layerIterator = board.LayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.AddFilter_MiscLayers();
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var layerObject = layerIterator.LayerObject();
                    if (layerObject.V6_LayerID() == TV6_Layer.eKeepOutLayer)
                    {
                        return layerObject;
                    }
                }
            }

            return null;
        }

        public void OpenLayerStackManagerDialog(string parameters = null)
        {
            // parameters is passed by ref because the message-router call takes it that way; the
            // command is sent to the client's current view.
            DXP.Utils.MessageRouterSendCommandToModule("LayerStackManager:OpenPcbLayerStack", ref parameters, DXP.GlobalVars.Client.GetCurrentView());
        }

        /// <summary>
        /// Looks up the template ID first in the board's pad/via library and then in its pad/via
        /// cache; the first hit wins. It returns null when the board is null or neither source has
        /// the ID.
        /// </summary>
        public IPCB_PadViaTemplate GetPadViaTemplateById(string id, IPCB_Board board)
        {
            IPCB_PadViaTemplate result = null;
            if (board == null)
            {
                return result;
            }

            var libraryFromBoard = board.GetState_PadViaLibrary();
            if (libraryFromBoard != null)
            {
                // Only the library object is released; the template found in it is returned to the
                // caller.
                using (new ComObjectReleaser(libraryFromBoard))
                {
                    result = libraryFromBoard.FindTemplate(id);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            var libraryFromCache = board.GetState_PadViaCache();
            if (libraryFromCache != null)
            {
                using (new ComObjectReleaser(libraryFromCache))
                {
                    result = libraryFromCache.FindTemplate(id);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        public IPCB_PadViaTemplate GetPadViaTemplateForPrimitive(IPCB_Primitive primitive, IPCB_Board board)
        {
            // Returns null when the board is null; otherwise the board does the lookup.
            return board?.GetPadViaTemplateForPrimitive(primitive);
        }

        /// <summary>
        /// Lazily yields each net object on the board. Nothing runs until enumeration starts, and
        /// the finally block destroys the board iterator when enumeration ends or the enumerator is
        /// disposed early, for example by breaking out of a foreach.
        /// </summary>
        public IEnumerable<IPCB_Net> GetNetList(IPCB_Board board)
        {
            if (board == null)
            {
                yield break;
            }

            var iter = board.BoardIterator_Create();
            try
            {
                iter.AddFilter_ObjectSet(new TObjectSet(new[] { TObjectId.eNetObject }));
                iter.AddFilter_AllLayers();
                var prim = iter.FirstPCBObject();
                while (prim != null)
                {
                    yield return prim as IPCB_Net;
                    prim = iter.NextPCBObject();
                }
            }
            finally
            {
                board.BoardIterator_Destroy(ref iter);
            }
        }

        public void RunDrillPairsDialog(IPCB_Board board)
        {
            // Posts a command that opens the document preferences on the drill-pairs tab of the
            // current view.
            var parameters = "Tab = DrillPairs";
            DXP.Utils.MessageRouterPostCommandToModule("PCB:DocumentPreferences", ref parameters, DXP.GlobalVars.Client.GetCurrentView());
        }

        /// <summary>
        /// Reads the drill layer pairs by index from 0 to count minus 1 and leaves out backdrill
        /// pairs. A count of 0 gives an empty list.
        /// </summary>
        public IEnumerable<IPCB_DrillLayerPair> GetDrillPairs(IPCB_Board board)
        {
            if (board == null)
            {
                return Enumerable.Empty<IPCB_DrillLayerPair>();
            }

            List<IPCB_DrillLayerPair> result = new List<IPCB_DrillLayerPair>();
            var count = board.GetState_DrillLayerPairsCount();
            for (int i = 0; i < count; i++)
            {
                var pair = board.GetState_LayerPair(i);
                if (!pair.GetState_IsBackdrill())
                {
                    result.Add(pair);
                }
            }

            return result;
        }

        /// <summary>
        /// Calls the action for every signal layer. Unlike GetSignalLayers, it applies no
        /// forbidden-layer filter, so layers hidden by the view configuration are included.
        /// </summary>
        public void IterateSignalLayersIncludeHidden(IPCB_Board board, System.Action<IPCB_LayerObject> action)
        {
            if (board == null)
            {
                return;
            }

            var layerIterator = board.SignalLayerIterator();
            using (var iteratorReleaser = new ComObjectReleaser(layerIterator))
            {
                layerIterator.SetBeforeFirst();
                while (layerIterator.Next())
                {
                    var layerObject = layerIterator.LayerObject();
                    action(layerObject);
                }
            }
        }

        /// <summary>
        /// Keeps the layers whose V7 ID is not in the restriction's forbidden set, preserving their
        /// order. A null restriction keeps every layer.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> ApplyValidLayerSet(IEnumerable<IPCB_LayerObject> layers, IPCB_LayerRestriction layerRestriction)
        {
            var result = new List<IPCB_LayerObject>();
            foreach (var layer in layers)
            {
                var id = layer.V7_LayerID();
                if (layerRestriction == null || !layerRestriction.GetState_ForbiddenLayers().Contains(id))
                {
                    result.Add(layer);
                }
            }

            return result;
        }

        /// <summary>
        /// Guarantees that layerToCheck is present by putting it at the front when it is missing.
        /// For example, [Top, Bottom] with layerToCheck Mid1 gives [Mid1, Top, Bottom]. If the
        /// layer is null or the board is null, the input sequence is returned as is, not a copy.
        /// </summary>
        public IEnumerable<IPCB_LayerObject> AddLayerIfNotInSet(IEnumerable<IPCB_LayerObject> layers, TV7_Layer? layerToCheck, IPCB_Board board)
        {
            if (layerToCheck == null || board == null)
            {
                return layers;
            }

            var result = new List<IPCB_LayerObject>();
            // The input is enumerated twice, here and in the loop below, so a lazy input sequence
            // runs twice.
            result.AddRange(layers);
            bool found = false;
            foreach (var layer in layers)
            {
                var id = layer.V7_LayerID();
                // layerToCheck has a value at this point, so it boxes to the plain layer value and
                // Equals compares the values. The OR keeps found true once any layer matches.
                found |= id.Equals(layerToCheck);
            }

            if (!found)
            {
                // The missing layer is fetched from the V7 layer stack; if the stack returns
                // nothing, the list is left unchanged.
                var layerObject = board?.GetState_LayerStack_V7()?.GetState_LayerObject_V7(layerToCheck.Value);
                if (layerObject != null)
                {
                    result.Insert(0, (IPCB_LayerObject)layerObject);
                }
            }

            return result;
        }
    }
}
