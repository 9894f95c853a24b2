/*
 * Converts one imported superassembly transformation into managed form. It holds the
 * superassembly's matrix and UID plus a dictionary of its component transformations, keyed by
 * component UID.
 */
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.Utils;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CSharpPlugin.ViewerCallback
{
    public class SasTransformation
    {
        public SharpDX.Matrix Transform { get; set; }
        public int SuperassemblyUID { get; set; }
        public Dictionary<int, CompTransformation> CompTransformations { get; set; }

        public SasTransformation(ImportedSasTransformation impsastrans)
        {
            Transform = impsastrans.Transform.ToMatrix();
            SuperassemblyUID = impsastrans.SasUID;

            CompTransformations = new Dictionary<int, CompTransformation>(impsastrans.CompTransformationsCount);
            for (var i = 0; i < impsastrans.CompTransformationsCount; i++)
            {
                // The native field points to an array of pointers. Entry i is read at byte offset
                // i*IntPtr.Size, and the structure it points to is copied by PtrToStructure.
                var impcomptrans = (ImportedCompTransformation)Marshal.PtrToStructure(Marshal.ReadIntPtr(impsastrans.CompTransformations, i * IntPtr.Size), typeof(ImportedCompTransformation));
                var comptrans = new CompTransformation(impcomptrans);
                // Dictionary.Add throws ArgumentException if two component transformations carry
                // the same UID.
                CompTransformations.Add(comptrans.ComponentUID, comptrans);
            }
        }
    }
}
