/*
 * Builds the legend shown beside a transmission line picture as a dictionary from short symbols to
 * values of the bound TLConfig. C and CEr hold coating thickness and permittivity, H and Er the
 * other dielectrics, and REr the coplanar dielectrics. T, W1 and W2 describe the trace, and S or Q
 * give the pair clearance. A value that is not a TLConfig yields an empty dictionary, and
 * ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Melnotro.ImpedanceCalculator;

namespace Melnotro.LayerStackManager.UI.Converters
{
    public class TLLegendSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var model = value as TLConfig;
            var items = new Dictionary<string, object>();
            if (model != null)
            {
                if (model.Dielectrics != null)
                {
                    // Dielectrics are listed in reverse, so index 1 goes to the last dielectric of
                    // its kind in model.Dielectrics. Example: two coatings give C1, CEr1, C2 and
                    // CEr2, while a single coating gives plain C and CEr.
                    var dielectrics = model.Dielectrics.Reverse();
                    var coatingDielectrics = dielectrics.Where(x => x.IsCoating).ToList();
                    var noncoatingDielectrics = dielectrics.Where(x => !x.IsCoating).ToList();

                    for (var i = 0; i < coatingDielectrics.Count; i++)
                    {
                        var name = coatingDielectrics.Count > 1 ? $"C{i + 1}" : "C";
                        // Thickness is read through a cast to TLLayer, so each dielectric here
                        // must be a TLLayer or the cast throws.
                        items.Add(name, ((TLLayer)coatingDielectrics[i]).Thickness);

                        name = coatingDielectrics.Count > 1 ? $"CEr{i + 1}" : "CEr";
                        items.Add(name, coatingDielectrics[i].DielectricConstant);
                    }

                    for (var i = 0; i < noncoatingDielectrics.Count; i++)
                    {
                        var name = noncoatingDielectrics.Count > 1 ? $"H{i + 1}" : "H";
                        items.Add(name, ((TLLayer)noncoatingDielectrics[i]).Thickness);

                        name = noncoatingDielectrics.Count > 1 ? $"Er{i + 1}" : "Er";
                        items.Add(name, noncoatingDielectrics[i].DielectricConstant);
                    }
                }

                if (model.CoplanarDielectricsBetweenTraces != null)
                {
                    for (var i = 0; i < model.CoplanarDielectricsBetweenTraces.Length; i++)
                    {
                        var name = model.CoplanarDielectricsBetweenTraces.Length > 1 ? $"REr{i + 1}" : "REr";
                        // Values come from the coplanar array itself.
                        items.Add(name, model.CoplanarDielectricsBetweenTraces[i].DielectricConstant);
                    }
                }

                items.Add("T", model.TraceThickness);
                items.Add("W1", model.BaseTraceWidth);
                items.Add("W2", model.EtchedTraceWidth);

                // Pair clearance is labelled S for edge-coupled pairs and Q for every other
                // differential pair; single-ended lines get neither.
                if (model.IsDifferential)
                {
                    if (model.IsEdgeCoupledDifferential)
                    {
                        items.Add("S", model.TraceToTraceClearance);
                    }
                    else
                    {
                        items.Add("Q", model.TraceToTraceClearance);
                    }
                }
            }

            return items;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
