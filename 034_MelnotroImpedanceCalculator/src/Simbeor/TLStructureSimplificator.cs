using System.Linq;
using Melnotro.Data.Dimensional;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
    /// <summary>
    /// Helper class for solving the performance bottlenecks
    /// when stackups containing many different materials are analyzed by Simbeor.
    /// </summary>
    static class TLStructureSimplificator
    {
        /// <summary>
        /// Merges runs of adjacent dielectrics with identical coating flag, Er, loss and frequency
        /// into one layer whose thickness is their sum. For example, 0.1 + 0.1 of the same material
        /// becomes a single 0.2 layer.
        /// </summary>
        public static void Simplify(TLConfig tlconfig)
        {
            // create new object to avoid changes on the input arguments (user stack-up).
            TLConfig tlConfigNew = tlconfig.Clone();

            // Works on the cloned stack, so the thickness added during merging changes the clone's
            // layer objects and not the caller's.
            var layerStack = tlConfigNew.LayerStack.ToList();
            var dielectricsCount = tlConfigNew.Dielectrics.Count(); 

            // only perform the simplification if thera are MULTIPLE dielectrics in the stackup.
            if (dielectricsCount > 1)
            {
                // The first layer is always kept, and each later layer is compared with the last
                // kept layer, so a whole run of equal dielectrics collapses into one.
                var layerStackNew = new System.Collections.Generic.List<TLLayer> { layerStack[0] };

                for (var i = 1; i < layerStack.Count; i++)
                {
                    var prevLayer = layerStackNew.Last();
                    var crntLayer = layerStack[i];

                    var isMerged = false;

                    // Only dielectric neighbours are merged; a conductor between two dielectrics
                    // keeps them separate.
                    if (prevLayer is TLDielectric && crntLayer is TLDielectric)
                    {
                        var prevDielectriric = prevLayer as TLDielectric;
                        var crntDielectric = crntLayer as TLDielectric;


                        // Dielectrics are merged here. 
                        if (crntDielectric.IsCoating == prevDielectriric.IsCoating &&
                            crntDielectric.DielectricConstant == prevDielectriric.DielectricConstant &&
                            crntDielectric.DielectricLoss == prevDielectriric.DielectricLoss &&
                            crntDielectric.Frequency == prevDielectriric.Frequency)
                        {
                            prevDielectriric.Thickness += crntDielectric.Thickness;
                            isMerged = true;
                        }
                    }

                    if (!isMerged)
                    {
                        layerStackNew.Add(crntLayer);
                    }
                }

                // The merged stack is assigned back onto the tlconfig that was passed in.
                tlconfig.LayerStack = layerStackNew.ToArray();
            }
        }
    }
}
