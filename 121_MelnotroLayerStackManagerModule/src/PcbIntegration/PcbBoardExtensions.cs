/*
 * Wraps the host board and layer-stack iterators as enumerable sequences and adds small filters
 * over primitives. The sequence methods are C# iterators, so nothing runs until enumeration
 * starts. GetPrimitives and GetPullbackPrimitives create the host iterator at that point and
 * destroy it in a finally block. That block runs when enumeration ends or the enumerator is
 * disposed, which foreach also does on break. Results can be chained, for example GetPrimitives
 * followed by OnLayer and OfObjectId.
 */
using RT_PCB; // was: using Melnotro.PCB.Basic; (the host PCB interfaces are in RT_PCB)
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal static class PcbBoardExtensions
    {
        /// <summary>
        /// A null objectSet switches the iterator to all object kinds and a null layerSet to all
        /// layers, so a call with no arguments yields every primitive on the board.
        /// </summary>
        internal static IEnumerable<IPCB_Primitive> GetPrimitives(this IPCB_Board pcbBoard, TObjectSet? objectSet = null, IPCB_LayerSet layerSet = null)
        {
            var pcbBoardIterator = pcbBoard.BoardIterator_Create();
            try
            {
                if (objectSet != null)
                {
                    pcbBoardIterator.AddFilter_ObjectSet(objectSet.Value);
                }
                else
                {
                    pcbBoardIterator.SetState_FilterAll();
                }

                if (layerSet == null)
                {
                    pcbBoardIterator.AddFilter_AllLayers();
                }
                else
                {
                    pcbBoardIterator.AddFilter_LayerSet(layerSet);
                }

                IPCB_Primitive pcbPrimitive = pcbBoardIterator.FirstPCBObject();
                while (pcbPrimitive != null)
                {
                    yield return pcbPrimitive;

                    pcbPrimitive = pcbBoardIterator.NextPCBObject();
                }
            }
            finally
            {
                pcbBoard.BoardIterator_Destroy(ref pcbBoardIterator);
            }
        }

        internal static IEnumerable<T> GetMasterStackLayers<T>(this IPCB_Board pcbBoard) where T: class, IPCB_LayerObject
        {
            return pcbBoard.GetState_MasterStack().Iterator().GetLayers<T>();
        }

        /// <summary>
        /// Rewinds the iterator at the start of each enumeration, so the same iterator can be
        /// enumerated again. Layer objects that are not of type T are skipped rather than failing a
        /// cast.
        /// </summary>
        internal static IEnumerable<T> GetLayers<T>(this IPCB_LayerObjectIterator pcbLayerIterator) where T: class, IPCB_LayerObject
        {
            pcbLayerIterator.SetBeforeFirst();
            while (pcbLayerIterator.Next())
            {
                if (pcbLayerIterator.LayerObject() is T layer)
                {
                    yield return layer;
                }
            }
        }

        /// <summary>
        /// Linear scan that compares each layer's V7 id with layerId and returns the first match,
        /// or null when none matches.
        /// </summary>
        internal static IPCB_LayerObject FindLayerInStackById(this IPCB_LayerStackBase stack, uint layerId)
        {
            IPCB_LayerObjectIterator iterator = stack.Iterator();
            iterator.SetBeforeFirst();
            while (iterator.Next())
            {
                IPCB_LayerObject layer = iterator.LayerObject();
                if (layer.V7_LayerID().ID == layerId)
                {
                    return layer;
                }
            }

            return null;
        }

        /// <summary>
        /// Limits the board outline's group iterator to polygons, tracks, arcs, texts, pads, vias,
        /// fills and component bodies on the given layer set.
        /// </summary>
        internal static IEnumerable<IPCB_Primitive> GetPullbackPrimitives(this IPCB_BoardOutline boardOutline, IPCB_LayerSet layerSet)
        {
            IPCB_GroupIterator iterator = boardOutline.GroupIterator_Create();
            try
            {
                iterator.AddFilter_ObjectSet(new TObjectSet(TObjectId.ePolyObject, TObjectId.eTrackObject, TObjectId.eArcObject, TObjectId.eTextObject, TObjectId.ePadObject, TObjectId.eViaObject, TObjectId.eFillObject, TObjectId.eComponentBodyObject));
                iterator.AddFilter_LayerSet(layerSet);

                for (IPCB_Primitive pcbPrimitive = iterator.FirstPCBObject(); pcbPrimitive != null; pcbPrimitive = iterator.NextPCBObject())
                {
                    yield return pcbPrimitive;
                }
            }
            finally
            {
                boardOutline.GroupIterator_Destroy(ref iterator);
            }
        }

        /// <summary>
        /// Deferred filter that matches each primitive's V7 layer against the layer's V7 id using
        /// Equals.
        /// </summary>
        internal static IEnumerable<IPCB_Primitive> OnLayer(this IEnumerable<IPCB_Primitive> source, IPCB_LayerObject layer)
        {
            return source.Where(primitive => primitive.GetState_V7Layer().Equals(layer.V7_LayerID()));
        }

        internal static IEnumerable<IPCB_Primitive> OfObjectId(this IEnumerable<IPCB_Primitive> source, TObjectId objectId)
        {
            return source.Where(primitive => primitive.GetState_ObjectID() == objectId);
        }

    }
}
