/*
 * Builds the cross-section picture for a transmission line configuration. Convert makes a 170 by
 * 90 TLImageGenerator, colours its text and arrows with the current text box foreground, and
 * returns what the generator produces for the bound TLConfig. GetImageKey separately sorts a
 * TLConfig into a named cross-section key, using the counts of dielectrics above and below the
 * trace, the reference planes, the trace positions and the differential coupling. It returns null
 * for any layout outside its table. The binding is one-way, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.UI.TraceLineImages;

namespace Melnotro.LayerStackManager.UI.Converters
{
    public class TLImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is an "as" cast, so a value of any other type reaches Generate as null.
            var model = value as TLConfig;
            var generator = new TLImageGenerator(170, 90)
            {
                TextColor = DynamicResource.TextBoxNormalForeground.Color,
                ArrowLineColor = DynamicResource.TextBoxNormalForeground.Color,
            };
            // Dimension lines are a muted tone of the foreground: dark gray when the arrows are
            // black, and light gray for any other arrow colour.
            generator.DimensionLineColor = generator.ArrowLineColor == Colors.Black ? Colors.DarkGray : Colors.LightGray;

            return generator.Generate(model);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A picture cannot be turned back into a configuration, so reverse binding is refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Walks a fixed decision tree. It first rejects by reference plane and layer counts, then
        /// splits single-ended from differential lines, then branches on the top reference, trace
        /// position and coplanar and broadside counts, and finally matches exact count triples. The
        /// digits in each key follow the counts it matched, so "1B2A" means one non-coating
        /// dielectric below and two above. Any combination that is not listed returns null.
        /// </summary>
        private string GetImageKey(TLConfig tlconfig)
        {
            // No key applies without a bottom reference plane.
            if (tlconfig.BottomRef == null)
            {
                return null;
            }

            // aboveCoatingCount and bellowCoatingCount count dielectrics whose IsCoating is false;
            // the two soldermask counts count those whose IsCoating is true.
            var aboveCoatingCount = tlconfig.DielectricsAbove.Where(x => !x.IsCoating).Count();
            var aboveSoldermaskCount = tlconfig.DielectricsAbove.Where(x => x.IsCoating).Count();
            var bellowCoatingCount = tlconfig.DielectricsBelow.Where(x => !x.IsCoating).Count();
            var bellowSoldermaskCount = tlconfig.DielectricsBelow.Where(x => x.IsCoating).Count();
            // Dielectrics between the signal layers only count for broadside-coupled pairs; for
            // every other line this value is zero.
            var broadsideDielectricCount = tlconfig.IsBroadsideCoupledDifferential ? tlconfig.GetDielectricsBetweenSignalTraceLayer().Count() : 0;
            // A null coplanar array counts as zero.
            var coplanarDielectricCount = tlconfig.CoplanarDielectricsBetweenTraces?.Length ?? 0;

            // Rejects layouts that no key can describe: more than two of either kind above, both
            // kinds mixed above, anything other than one or two non-coating dielectrics below, any
            // coating below, or more than two coplanar dielectrics. After this point the above and
            // coplanar counts are 0 to 2 and the below count is 1 or 2.
            if (aboveCoatingCount > 2 || aboveSoldermaskCount > 2 || (aboveCoatingCount > 0 && aboveSoldermaskCount > 0) || bellowCoatingCount < 1 || bellowCoatingCount > 2 || bellowSoldermaskCount > 0 || coplanarDielectricCount > 2)
            {
                return null;
            }

            // Single-ended lines: a broadside or coplanar dielectric fits no single-ended picture.
            if (!tlconfig.IsDifferential)
            {
                if (broadsideDielectricCount > 0 || coplanarDielectricCount > 0)
                {
                    return null;
                }

                // No top reference means microstrip shapes; only the first trace's AtTop is read.
                if (tlconfig.TopRef == null)
                {
                    // For a trace at the top, the above dielectrics decide between surface,
                    // coated, dual-coated and embedded microstrip. Example: one non-coating
                    // dielectric below and one coating above gives "CoatedMicrostrip_1B".
                    if (tlconfig.SignalTraces[0].AtTop)
                    {
                        if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 0)
                        {
                            return "Surface_Microstrip_1B";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 0)
                        {
                            return "Surface_Microstrip_2B";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 1)
                        {
                            return "CoatedMicrostrip_1B";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 1)
                        {
                            return "CoatedMicrostrip_2B";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 2)
                        {
                            return "Dual_CoatedMicrostrip_1B";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 2)
                        {
                            return "Dual_CoatedMicrostrip_2B";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_1B1A";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_1B2A";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_2B1A";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_2B2A";
                        }
                    }
                    else
                    {
                        // For a trace not at the top, only the embedded variants with a leading 1E
                        // exist. They need exactly one non-coating dielectric below, one or two
                        // above, and no coating.
                        if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_1E1B1A";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Embedded_Microstrip_1E1B2A";
                        }
                    }
                }
                else
                {
                    // With a top reference, offset stripline keys exist only for a trace at the
                    // top with non-coating dielectrics on both sides; a trace not at the top falls
                    // through to null.
                    if (tlconfig.SignalTraces[0].AtTop)
                    {
                        if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Offset_Stripline_1B1A";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Offset_Stripline_1B2A";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Offset_Stripline_2B1A";
                        }
                        else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Offset_Stripline_2B2A";
                        }
                    }
                }
            }
            else
            {
                // This differential branch reads SignalTraces[0] and [1], so at least two traces
                // are needed. A pair split between top and not-top matches neither branch and gets
                // null.
                if (tlconfig.TopRef == null)
                {
                    // A broadside-coupled pair gets no key without a top reference.
                    if (broadsideDielectricCount > 0)
                    {
                        return null;
                    }
                    else if (tlconfig.SignalTraces[0].AtTop && tlconfig.SignalTraces[1].AtTop)
                    {
                        // Both traces on top with no coplanar dielectric: these are the same ten
                        // count triples as the single-ended microstrip branch, under Edge_Coupled_
                        // names.
                        if (coplanarDielectricCount == 0)
                        {
                            if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 0)
                            {
                                // Example: two traces on top, no top reference, no coplanar
                                // dielectric, one non-coating dielectric below and nothing above
                                // gives "Edge_Coupled_Surface_Microstrip_1B".
                                return "Edge_Coupled_Surface_Microstrip_1B";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Surface_Microstrip_2B";
                            }
                            else if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 1)
                            {
                                return "Edge_Coupled_Coated_Microstrip_1B";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 1)
                            {
                                return "Edge_Coupled_Coated_Microstrip_2B";
                            }
                            else if (bellowCoatingCount == 1 && aboveCoatingCount == 0 && aboveSoldermaskCount == 2)
                            {
                                return "Edge_Coupled_Dual_Coated_Microstrip_1B";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 0 && aboveSoldermaskCount == 2)
                            {
                                return "Edge_Coupled_Dual_Coated_Microstrip_2B";
                            }
                            else if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_1B1A";
                            }
                            else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_1B2A";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_2B1A";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_2B2A";
                            }
                        }
                        else if (coplanarDielectricCount == 1)
                        {
                            // One coplanar dielectric between the traces adds the 1R suffix and
                            // needs non-coating dielectrics above. Two coplanar dielectrics match
                            // no branch and return null.
                            if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_1B1A1R";
                            }
                            else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_1B2A1R";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_2B1A1R";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                            {
                                return "Edge_Coupled_Embedded_Microstrip_2B2A1R";
                            }
                        }
                    }
                    else if (!tlconfig.SignalTraces[0].AtTop && !tlconfig.SignalTraces[1].AtTop)
                    {
                        // With both traces below the top, any coplanar dielectric rules the key
                        // out, and only the two 1E embedded variants exist.
                        if (coplanarDielectricCount > 0)
                        {
                            return null;
                        }
                        if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                        {
                            return "Edge_Coupled_Embedded_Microstrip_1E1B1A";
                        }
                        else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                        {
                            return "Edge_Coupled_Embedded_Microstrip_1E1B2A";
                        }
                    }
                }
                else
                {
                    // With a top reference, the broadside dielectric count picks edge-coupled
                    // pictures (zero) or broadside-coupled pictures (one); a count above one
                    // returns null.
                    if (broadsideDielectricCount == 0)
                    {
                        // Edge-coupled stripline also requires both traces at the top.
                        if (tlconfig.SignalTraces[0].AtTop && tlconfig.SignalTraces[1].AtTop)
                        {
                            if (coplanarDielectricCount == 0)
                            {
                                // Example: one non-coating dielectric on each side gives
                                // "Edge_Coupled_Offset_Stripline_1B1A".
                                if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Offset_Stripline_1B1A";
                                }
                                else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Offset_Stripline_1B2A";
                                }
                                else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Offset_Stripline_2B1A";
                                }
                                else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Offset_Stripline_2B2A";
                                }
                            }
                            else if (coplanarDielectricCount == 1)
                            {
                                // With one coplanar dielectric, these keys reuse the
                                // Edge_Coupled_Embedded_Microstrip 1R names of the
                                // no-top-reference branch. Only three count triples are listed, so
                                // two below and two above returns null.
                                if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Embedded_Microstrip_1B1A1R";
                                }
                                else if (bellowCoatingCount == 1 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Embedded_Microstrip_1B2A1R";
                                }
                                else if (bellowCoatingCount == 2 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                                {
                                    return "Edge_Coupled_Embedded_Microstrip_2B1A1R";
                                }
                            }
                        }
                    }
                    else if (broadsideDielectricCount == 1)
                    {
                        // A broadside pair is ruled out by any coplanar dielectric. The 2S and 3S
                        // keys need matching above and below counts of one or two, with no
                        // coating.
                        if (tlconfig.SignalTraces[0].AtTop && tlconfig.SignalTraces[1].AtTop)
                        {
                            if (coplanarDielectricCount > 0)
                            {
                                return null;
                            }

                            if (bellowCoatingCount == 1 && aboveCoatingCount == 1 && aboveSoldermaskCount == 0)
                            {
                                return "Broadside_Coupled_Stripline_2S";
                            }
                            else if (bellowCoatingCount == 2 && aboveCoatingCount == 2 && aboveSoldermaskCount == 0)
                            {
                                return "Broadside_Coupled_Stripline_3S";
                            }
                        }
                    }
                }
            }

            // Reached for every combination the tree does not list, including mixed trace
            // positions.
            return null;
        }
    }
}
