/*
 * Converts a native viewer callback structure, passed as a pointer, into a managed object and
 * offers helpers for reading its results. FromPtr copies the structure and unpacks each section
 * into managed properties: superassembly transforms, a new mating pair, mating settings, scalar
 * results, selections, distance and collision results, messages, camera state, deleted mates and a
 * generic int array. A section stays null when its count or pointer is absent.
 * GetCommonIntArrayFormatted and GetCommonIntArrayFormattedAsDict reinterpret the flat int array
 * as fixed-size groups, and ContainsCallbackMessage queries the message list.
 */
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Collisions;
using CSharpPlugin.Parts.Distance;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CSharpPlugin.ViewerCallback
{
    public class ViewerCallback
    {
        public Command.CommandType CommandType { get; set; }

        public Dictionary<int, SasTransformation> SuperassembliesTransforms { get; set; }
        public MatingPair NewMatingResultPair { get; set; }
        public MatingSettings MatingSettings { get; set; }
        public List<Selection> Selections { get; set; }
        public MeasureDistanceResult MeasureDistanceResult { get; set; }
        public CheckCollisionsResult CheckCollisionsResult { get; set; }

        public List<CallbackMessage> Messages { get; set; }
        public CameraState CameraState { get; set; }

        public List<int> DeletedMates { get; set; }

        /// <summary>
        /// After FromPtr, this equals the length of CommonIntArray, or is 0 with a null array.
        /// </summary>
        public int CommonIntArraySize { get; set; }
        public int[] CommonIntArray { get; set; }

        /// <summary>
        /// These scalar results are copied verbatim from the native structure, and nothing in this
        /// class interprets them.
        /// </summary>
        public int CommonIntResultA { get; set; }
        public int CommonIntResultB { get; set; }
        public int CommonIntResultC { get; set; }

        public double CommonDoubleResultA { get; set; }
        public double CommonDoubleResultB { get; set; }
        public double CommonDoubleResultC { get; set; }

        /// <summary>
        /// Returns null only for a null pointer. Otherwise it reads the native memory during the
        /// call and returns a populated object. No native memory is freed here.
        /// </summary>
        public static ViewerCallback FromPtr(DocumentViewInstance documentViewInstance, Command requestingCommand, IntPtr impCallbackPtr)
        {
            if (impCallbackPtr == IntPtr.Zero)
            {
                return null;
            }

            var impccb = (ImportedViewerCallback)Marshal.PtrToStructure(impCallbackPtr, typeof(ImportedViewerCallback));

            var ccb = new ViewerCallback();

            // A callback with no requesting command is treated as Command_Update.
            ccb.CommandType = requestingCommand == null ? Command.CommandType.Command_Update : requestingCommand.CType;

            // A count of zero or less leaves the transforms null rather than empty, so callers
            // must check for null.
            if (impccb.SasTransformationsCount < 1)
            {
                ccb.SuperassembliesTransforms = null;
            }
            else
            {
                ccb.SuperassembliesTransforms = new Dictionary<int, SasTransformation>(impccb.SasTransformationsCount);
                for (var i = 0; i < impccb.SasTransformationsCount; i++)
                {
                    // Uses the same pointer-to-pointer layout as the component transforms: entry i
                    // sits at byte offset i*IntPtr.Size.
                    var impsastrans = (ImportedSasTransformation)Marshal.PtrToStructure(Marshal.ReadIntPtr(impccb.SasTransformations, i * IntPtr.Size), typeof(ImportedSasTransformation));
                    var sastrans = new SasTransformation(impsastrans);
                    // The dictionary is keyed by SuperassemblyUID, and a repeated UID throws
                    // ArgumentException.
                    ccb.SuperassembliesTransforms.Add(sastrans.SuperassemblyUID, sastrans);
                }
            }

            // A null pair pointer leaves NewMatingResultPair at its default of null.
            if (impccb.ImportedMatingResultPair != IntPtr.Zero)
            {
                var impresultedpair = (ImportedMatingResultPair)Marshal.PtrToStructure(impccb.ImportedMatingResultPair, typeof(ImportedMatingResultPair));
                ccb.NewMatingResultPair = new MatingPair(documentViewInstance, impresultedpair);
            }

            // MatingSettings, like CameraState below, is always built from values embedded in the
            // structure, so neither is null after FromPtr.
            ccb.MatingSettings = new MatingSettings(impccb.ImportedMatingSettings);

            ccb.CommonIntResultA = impccb.ImportedCommonIntResultA;
            ccb.CommonIntResultB = impccb.ImportedCommonIntResultB;
            ccb.CommonIntResultC = impccb.ImportedCommonIntResultC;

            ccb.CommonDoubleResultA = impccb.ImportedCommonDoubleResultA;
            ccb.CommonDoubleResultB = impccb.ImportedCommonDoubleResultB;
            ccb.CommonDoubleResultC = impccb.ImportedCommonDoubleResultC;

            ccb.Selections = null;
            // Unlike the other list sections, a count of zero gives an empty list here, so
            // Selections is null only for a negative count.
            if (impccb.SelectionCount >= 0)
            {
                ccb.Selections = new List<Selection>(impccb.SelectionCount);
                for (var i = 0; i < impccb.SelectionCount; i++)
                {
                    var impselection = (ImportedSelection)Marshal.PtrToStructure(Marshal.ReadIntPtr(impccb.Selections, i * IntPtr.Size), typeof(ImportedSelection));
                    var selection = new Selection(impselection);
                    ccb.Selections.Add(selection);
                }
            }

            if (impccb.ImportedMeasureDistanceResult != IntPtr.Zero)
            {
                var impmdr = (ImportedMeasureDistanceResult)Marshal.PtrToStructure(impccb.ImportedMeasureDistanceResult, typeof(ImportedMeasureDistanceResult));
                // The distance result, and likewise the collision result below, is kept only when
                // its Result field equals 0. Otherwise the property stays null.
                if (impmdr.Result == 0)
                {
                    ccb.MeasureDistanceResult = new MeasureDistanceResult(impmdr);
                }
            }

            if (impccb.ImportedCheckCollisionsResult != IntPtr.Zero)
            {
                var impccr = (ImportedCheckCollisionsResult)Marshal.PtrToStructure(impccb.ImportedCheckCollisionsResult, typeof(ImportedCheckCollisionsResult));
                if (impccr.Result == 0)
                {
                    ccb.CheckCollisionsResult = new CheckCollisionsResult(impccr);
                }
            }

            ccb.Messages = null;
            if (impccb.MessagesCount > 0)
            {
                ccb.Messages = new List<CallbackMessage>(impccb.MessagesCount);
                for (var i = 0; i < impccb.MessagesCount; i++)
                {
                    // Messages are 32-bit ints read 4 bytes apart and cast to CallbackMessage. The
                    // C# cast does not reject values that the enum leaves undefined.
                    var msg = Marshal.ReadInt32(impccb.Messages, i * 4);
                    ccb.Messages.Add((CallbackMessage)msg);
                }
            }

            ccb.CameraState = new CameraState(impccb.Camera);

            ccb.DeletedMates = null;
            if (impccb.DeletedMatesCount > 0)
            {
                ccb.DeletedMates = new List<int>(impccb.DeletedMatesCount);
                for (var i = 0; i < impccb.DeletedMatesCount; i++)
                {
                    // Deleted mate IDs are stored as consecutive 32-bit ints, 4 bytes apart.
                    var m = Marshal.ReadInt32(impccb.DeletedMates, i * 4);
                    ccb.DeletedMates.Add(m);
                }
            }

            // Resets the array and its size together so they stay consistent. For example, a size
            // of 4 reads ints at byte offsets 0, 4, 8 and 12.
            ccb.CommonIntArray = null;
            ccb.CommonIntArraySize = 0;
            if (impccb.CommonIntArraySize > 0)
            {
                ccb.CommonIntArraySize = impccb.CommonIntArraySize;
                ccb.CommonIntArray = new int[ccb.CommonIntArraySize];
                for (var i = 0; i < impccb.CommonIntArraySize; i++)
                {
                    ccb.CommonIntArray[i] = Marshal.ReadInt32(impccb.CommonIntArray, i * 4);
                }
            }

            return ccb;
        }

        /// <summary>
        /// Reads the array as (key, value) pairs. For example, [3,10,7,20] becomes {3:10, 7:20}. A
        /// repeated key throws ArgumentException, and an odd trailing element is dropped.
        /// </summary>
        public Dictionary<int, int> GetCommonIntArrayFormattedAsDict() {
            var l = GetCommonIntArrayFormatted(2);
            var d = new Dictionary<int, int>(l.Count);
            foreach (var pair in l) {
                d.Add(pair[0], pair[1]);
            }
            return d;
        }

        public List<int[]> GetCommonIntArrayFormatted(int partSize)
        {
            // Integer division drops an incomplete tail. For example, a size of 7 with partSize 3
            // gives 2 groups from indexes 0–5 and ignores index 6. A size of 0 returns an empty
            // list, and a partSize of 0 throws DivideByZeroException.
            var pieces = CommonIntArraySize / partSize;
            var result = new List<int[]>(pieces);
            for (var i = 0; i < pieces; i++)
            {
                var arr = new int[partSize];
                for (var j = 0; j < partSize; j++)
                {
                    arr[j] = CommonIntArray[i * partSize + j];
                }

                result.Add(arr);
            }

            return result;
        }

        /// <summary>
        /// Returns false when Messages is null, that is, when the callback carried no messages.
        /// </summary>
        public bool ContainsCallbackMessage(CallbackMessage msg)
        {
            if (Messages == null)
            {
                return false;
            }
            return Messages.Contains(msg);
        }
    }
}
