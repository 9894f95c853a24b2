using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;

namespace Melnotro.Simulation.Common.DocumentViews.Helpers
{
    /// <summary>The simulation engine's functions (System\SimDataEngine.dll, System\SimSupport.dll) the dashboard uses.</summary>
    public static class ExternalDllsHelper
    {
        private const string SimDataEngine = "System\\SimDataEngine.dll";
        private const string SimSupport = "System\\SimSupport.dll";

        [DllImport(SimSupport, EntryPoint = "UpdateCache", PreserveSig = false)]
        private static extern void UpdateCacheNative([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation implementation);

        [DllImport(SimDataEngine, EntryPoint = "DoubleToString", CharSet = CharSet.Ansi)]
        private static extern IntPtr DoubleToStringNative(double value);

        [DllImport(SimDataEngine, EntryPoint = "GetOutputParamNames", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetOutputParamNamesNative(byte spicePrefix, out uint namesNumber);

        [DllImport(SimDataEngine, EntryPoint = "GetSpiceOptionsInfo", CharSet = CharSet.Ansi)]
        private static extern IntPtr GetSpiceOptionsInfoNative(out uint optionsNumber);

        [DllImport(SimDataEngine, EntryPoint = "ShowOutputExpressionDialog", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.BStr)]
        private static extern string ShowOutputExpressionDialogNative([MarshalAs(UnmanagedType.BStr)] string expression,
            [MarshalAs(UnmanagedType.BStr)] string waves, int resultType);

        /// <summary>Refreshes the host's model cache for the implementation.</summary>
        public static void UpdateCache(Rt_Schematic.ISch_Implementation implementation)
        {
            if (implementation != null)
                UpdateCacheNative(implementation);
        }

        /// <summary>The value as the engine writes it (engineering notation, e.g. "1.5k").</summary>
        public static string DoubleToString(double value)
        {
            return Marshal.PtrToStringAnsi(DoubleToStringNative(value));
        }

        /// <summary>The output quantities of a device with this SPICE prefix (e.g. "I", "P").</summary>
        public static IEnumerable<string> GetOutputParamNames(char spicePrefix)
        {
            return Strings(GetOutputParamNamesNative((byte)spicePrefix, out var count), count);
        }

        /// <summary>The simulator's options; the engine gives four strings each: name, description, default value, '|'-separated values.</summary>
        public static IEnumerable<SpiceOptionInfo> GetSpiceOptionsInfo()
        {
            var strings = Strings(GetSpiceOptionsInfoNative(out var count), count * 4);
            for (int i = 0; i + 3 < strings.Count; i += 4)
            {
                yield return new SpiceOptionInfo
                {
                    Name = strings[i],
                    Description = strings[i + 1],
                    DefaultValue = strings[i + 2],
                    ValuesList = string.IsNullOrEmpty(strings[i + 3]) ? new string[0] : strings[i + 3].Split('|'),
                };
            }
        }

        /// <summary>The engine's expression editor over the result's waves; null or empty when cancelled.</summary>
        public static string ShowOutputExpressionDialog(string expression, IEnumerable<string> waves, SimulationResultType resultType)
        {
            return ShowOutputExpressionDialogNative(expression, string.Join("\n", waves ?? Enumerable.Empty<string>()), (int)resultType);
        }

        private static List<string> Strings(IntPtr array, uint count)
        {
            var pointers = new IntPtr[count];
            if (count > 0)
                Marshal.Copy(array, pointers, 0, pointers.Length);
            return pointers.Select(p => Marshal.PtrToStringAnsi(p)).ToList();
        }
    }
}

namespace Melnotro.Simulation.Common.DocumentViews.Views.Analysis
{
    /// <summary>The advanced analysis settings dialog (its XAML is not in the code base).</summary>
    public class AnalysisSettings : Window
    {
        public AnalysisSettings(AnalysisAdvancedSettingsViewModel viewModel)
        {
            DataContext = viewModel;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}

namespace Melnotro.Simulation.Common.DocumentViews.Views
{
    /// <summary>The simulation dashboard panel (its XAML is not in the code base): a plain panel bound to its view model.</summary>
    public class SimulationDashboardPanel : Melnotro.Views.Common.BasePanel
    {
        public SimulationDashboardPanel(ViewModels.SimulationDashboardViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }
}
