/*
 * Collects static helpers for PCB work. They convert between integer coordinates and mils or
 * millimetres, round to the fractional digits set in the PCB options, and parse and format
 * coordinate strings with units. They also obtain COM interfaces from native libraries in the
 * system folder or from client server modules. Rounding reads its digit counts from an Accuracy
 * object created lazily on first use. A native library is loaded once per static handle and shared
 * by the getters for that library, and the EDMS managers are cached after their first successful
 * creation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using PCB;
using DXP;

namespace EDP
{
    public class Utils
    {
        /// <summary>
        /// Holds fractional digit counts and their powers of ten for metric and imperial values,
        /// all fixed when the constructor runs.
        /// </summary>
        private sealed class Accuracy
        {
            public Accuracy()
            {
                Initialize();
            }

            #region Public Properties
            public int MMDigits { get; private set; }

            public int MilDigits { get; private set; }

            public int MMAccuracy { get; private set; }

            public int MilAccuracy { get; private set; }
            #endregion Public Properties


            /// <summary>
            /// Starts from 3 digits for both units. When a client with an API exists, it reads
            /// FractionalDigits_mm and FractionalDigits_mil from the SystemOptions section of
            /// ADVPCB.INI, in the folder the API returns, passing the current value as each
            /// fallback. Without a client, both units keep 3 digits.
            /// </summary>
            private void Initialize()
            {
                int mmDigits = 3;
                int milDigits = 3;
                var client = DXP.GlobalVars.Client;
                if (client != null)
                {
                    var api = client.GetClientAPI();
                    if (api != null)
                    {
                        var reader = client.GetOptionsManager().GetOptionsReader("AdvPCB", $"{api.SpecialFolder_MelnotroApplicationData()}\\ADVPCB.INI");
                        mmDigits = reader.ReadInteger("SystemOptions", "FractionalDigits_mm", mmDigits);
                        milDigits = reader.ReadInteger("SystemOptions", "FractionalDigits_mil", milDigits);
                    }
                }

                this.SetFractionalDigits(RT_PCB.TUnit.Metric, mmDigits);
                this.SetFractionalDigits(RT_PCB.TUnit.Imperial, milDigits);
            }

            /// <summary>
            /// Stores the digit count and its power of ten for the unit, e.g. 3 digits gives an
            /// accuracy of 1000. Any unit other than Metric or Imperial throws.
            /// </summary>
            private void SetFractionalDigits(RT_PCB.TUnit u, int digits)
            {
                if (u == RT_PCB.TUnit.Metric)
                {
                    this.MMDigits = digits;
                    this.MMAccuracy = (int)Math.Pow(10, this.MMDigits);
                }
                else if (u == RT_PCB.TUnit.Imperial)
                {
                    this.MilDigits = digits;
                    this.MilAccuracy = (int)Math.Pow(10, this.MilDigits);
                }
                else
                {
                    throw new Exception("Unexpected Unit");
                }
            }
        }


        public static readonly string MelnotroSystemPath = System.Windows.Forms.Application.StartupPath + "\\system\\";
        private const string EdmsLibraryName = "EDMSInterface.dll";
        private const string IntegratedLibraryName = "IntegratedLibrary.dll";
        private const string LibraryInterfaceName = "LibraryInterface.dll";

        /// <summary>
        /// Created on the first Value access, which runs the options read in Initialize. The
        /// default Lazy mode runs that only once, even with concurrent callers.
        /// </summary>
        private static Lazy<Accuracy> accuracy = new Lazy<Accuracy>();
        /// <summary>
        /// Handles stay IntPtr.Zero until a load succeeds; getters pass them by ref so later calls
        /// reuse the loaded library. A null EDMS interface below is not cached and is retried on
        /// the next call.
        /// </summary>
        private static IntPtr integratedLibraryHandle = IntPtr.Zero;
        private static IntPtr edmsInterfaceLibraryHandle = IntPtr.Zero;
        private static IntPtr libraryInterfaceHandle = IntPtr.Zero;
        private static Rt_EDMS.IEDMS_AFSManager afsManager;
        private static Rt_EDMS.IEDMS_VaultFileCache vaultFileCache;
        private static Rt_EDMS.IEDMS_DXPServerManager dxpServerManager;
        private static Rt_EDMS.IEDMS_VaultManager vaultManager;

        #region Rounding

        /// <summary>
        /// Rounds half away from zero: 2.5 gives 3, -2.5 gives -3, and 2.4 gives 2.
        /// </summary>
        public static double Round(double num)
        {
            return num > 0 ? Math.Floor(num + 0.5) : Math.Ceiling(num - 0.5);
        }

        /// <summary>
        /// Return the value with number of digits after radix point by using accuracy in metric unit.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static double MMAccuracy(double d)
        {
            // Rounds only the fractional part, so the integer part stays exact. With 3 digits,
            // 1.23456 splits into 1 and 0.23456, 234.56 rounds to 235, and the result is 1.235.
            // For -1.23456 the cast truncates toward zero and Round is symmetric, giving -1.235.
            return Round((d - (long)d) * accuracy.Value.MMAccuracy) / accuracy.Value.MMAccuracy + (long)d;
        }

        /// <summary>
        /// Return the value with number of digits after radix point by using accuracy in Imperial unit.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static double MilAccuracy(double d)
        {
            return Round((d - (long)d) * accuracy.Value.MilAccuracy) / accuracy.Value.MilAccuracy + (long)d;
        }
        #endregion Rounding

        #region Unit Conversion

        /// <summary>
        /// One mil is 10000 coordinate units, so 254000 gives 25.4 mils before rounding to the
        /// imperial digits.
        /// </summary>
        public static double CoordToMils(int argC)
        {
            return MilAccuracy(1.0 * argC / 10000d);
        }

        /// <summary>
        /// Uses 0.0254 mm per mil: 254000 units are 25.4 mils, which is 0.64516 mm, or 0.645 with 3
        /// digits.
        /// </summary>
        public static double CoordToMMs(int argC)
        {
            return MMAccuracy(0.0254 * argC / 10000d);
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, taking the even one at exact halves, and
        /// throws OverflowException outside the int range.
        /// </summary>
        public static int MilsToCoord(double argM)
        {
            return Convert.ToInt32(MilsToRealCoord(argM));
        }

        public static double MilsToRealCoord(double argM)
        {
            return argM * 10000d;
        }

        public static int MMsToCoord(double argM)
        {
            return Convert.ToInt32(MMsToRealCoord(argM));
        }

        /// <summary>
        /// One millimetre is 10000 / 0.0254, about 393700.79 units, so 1.5 mm gives about
        /// 590551.18, which MMsToCoord rounds to 590551.
        /// </summary>
        public static double MMsToRealCoord(double argM)
        {
            return argM * 10000d / 0.0254;
        }

        public static double DegreesToRadians(double argAngle)
        {
            return argAngle * (Math.PI / 180);
        }

        public static double RadiansToDegrees(double argR)
        {
            return argR / (Math.PI / 180);
        }
        #endregion

        #region String
        /// <summary>
        /// Checks case-insensitively. Text containing MM counts as metric even if MIL also appears,
        /// and text with MIL but no MM counts as imperial. Any other text falls back to whether
        /// defaultUnits is Metric, so "10" with Imperial gives false.
        /// </summary>
        public static bool MetricString(string argStr, RT_PCB.TUnit defaultUnits)
        {
            argStr = argStr.ToUpper();
            var indexOfMM = argStr.IndexOf("MM");
            if (indexOfMM >= 0)
            {
                argStr = argStr.Substring(0, indexOfMM);

                return true;
            }

            var indexOfMil = argStr.IndexOf("MIL");
            if (indexOfMil >= 0)
            {
                argStr = argStr.Substring(0, indexOfMil);

                return false;
            }
            
            return defaultUnits == RT_PCB.TUnit.Metric;
        }

        /// <summary>
        /// Parses text such as "1.5mm" or "10mil" into a coordinate and sets argUnit to the unit
        /// found. Only the part before the first space is used, so for "10 mm" the unit comes from
        /// the incoming argUnit. Empty text, or text starting with a letter, leaves argCoord at 0
        /// and argUnit unchanged.
        /// </summary>
        public static void StringToCoordUnit(string argStr, out int argCoord, ref RT_PCB.TUnit argUnit)
        {
            argCoord = 0;

            var indexOfWhiteSpace = argStr.IndexOf(' ');
            if (indexOfWhiteSpace >= 0)
            {
                argStr = argStr.Remove(indexOfWhiteSpace);
            }

            var isWhiteSpaceLengthZero = argStr.Length == 0;
            var isAlphabetical = !isWhiteSpaceLengthZero && ((argStr[0] >= 'a' && argStr[0] <= 'z') || (argStr[0] >= 'A' && argStr[0] <= 'Z'));

            if (isWhiteSpaceLengthZero || isAlphabetical)
            {
                return;
            }

            var upperCaseString = argStr.ToUpper();

            var indexOfMM = upperCaseString.IndexOf("MM");
            if (indexOfMM >= 0)
            {
                upperCaseString = upperCaseString.Substring(0, indexOfMM);
            }
            else
            {
                var indexOfMil = upperCaseString.IndexOf("MIL");
                if (indexOfMil >= 0)
                {
                    upperCaseString = upperCaseString.Substring(0, indexOfMil);
                }
            }

            // Uses the invariant culture and throws FormatException on text it cannot parse, for
            // example "1.2.3".
            var result = double.Parse(upperCaseString, CultureInfo.InvariantCulture);

            // The unit comes from the trimmed text, with the incoming argUnit as the default.
            // "1.5mm" gives 590551 and Metric, and "10" with Imperial gives 100000 and Imperial.
            if (MetricString(argStr, argUnit))
            {
                argCoord = MMsToCoord(result);
                argUnit = RT_PCB.TUnit.Metric;
            }
            else
            {
                argCoord = MilsToCoord(result);
                argUnit = RT_PCB.TUnit.Imperial;
            }
        }

        public static string CoordUnitToString(int argC, RT_PCB.TUnit argUnit)
        {
            return argUnit == RT_PCB.TUnit.Metric ? CoordToMMStr(argC) : CoordToMilStr(argC);
        }

        /// <summary>
        /// The invariant culture makes the decimal separator a dot, which is what TrimZeroes
        /// searches for.
        /// </summary>
        public static string CoordToMMStrNoUnit(int coord, int minimumDecimals = 0)
        {
            return TrimZeroes(CoordToMMs(coord).ToString(CultureInfo.InvariantCulture), minimumDecimals);
        }

        public static string CoordToMMStr(int argN)
        {
            return CoordToMMStrNoUnit(argN) + "mm";
        }

        public static string CoordToMilStrNoUnit(int coord, int minimumDecimals = 0)
        {
            return TrimZeroes(CoordToMils(coord).ToString(CultureInfo.InvariantCulture), minimumDecimals);
        }

        public static string CoordToMilStr(int argN)
        {
            return CoordToMilStrNoUnit(argN) + "mil";
        }

        /// <summary>
        /// Removes trailing zeros after the dot, then a dot left at the end: "2.500" gives "2.5"
        /// and "2.000" gives "2". Text without a dot comes back unchanged.
        /// </summary>
        public static string TrimZeroes(string argStr, int minimumDecimals = 0)
        {
            var indexOfComma = argStr.IndexOf('.');

            if (indexOfComma < 0)
            {
                return argStr;
            }

            // Zeros are removed only while the length exceeds the dot's index plus
            // minimumDecimals, so "2.000" with minimumDecimals 2 stops at "2.0".
            indexOfComma += minimumDecimals;

            while (argStr.Length > indexOfComma && argStr[argStr.Length - 1] == '0') argStr = argStr.Remove(argStr.Length - 1);
            if (argStr.Length > 0 && argStr[argStr.Length - 1] == '.') argStr = argStr.Remove(argStr.Length - 1);
            return argStr;
        }

        /// <summary>
        /// Layer ID 0 is shown as "Any Layer"; any other layer uses its own ToString.
        /// </summary>
        public static string LayerToString(V7_Layer argLayer)
        {
            return argLayer.ID == 0 ? "Any Layer" : argLayer.ToString();
        }

        /// <summary>
        /// Wraps each string in double quotes and joins them with dots, so a and b become "a"."b".
        /// </summary>
        public static string EscapingStrings(IEnumerable<string> strings)
        {
            return string.Join(".", strings.Select(s => string.Format("\"{0}\"", s)));
        }

        /// <summary>
        /// Returns the regex capture groups in order, so "a"."b" yields a and b. The split is at
        /// the first quote-dot-quote sequence, so for "a"."b"."c" the second value is b"."c.
        /// </summary>
        public static IEnumerable<string> DeEscapingStrings(string escapedString)
        {
            var result = new List<string>();
            var match = Regex.Match(escapedString, @"^""("".*?"".""\.*?""|.*?)""\.""(.*?)""$".Replace("\\.*?\"\"|", ".*?\"\"|"));
            var groupCount = match.Groups.Count;
            result.Capacity = groupCount - 1;
            for (var i = 1; i < groupCount; i++)
            {
                result.Add(match.Groups[i].Value);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Signature of the API_CreatePartCatalog export. The vault GUID goes in as a BSTR, the
        /// interface pointer comes back through ptr, and 0 is the success code checked in
        /// GetPartCatalog.
        /// </summary>
        internal delegate int GetPartCatalogDelegate([In, MarshalAs(UnmanagedType.BStr)] string vaultGuid, out IntPtr ptr);

        /// <summary>
        /// The four IntegratedLibrary.dll getters share integratedLibraryHandle, so the library is
        /// loaded once. Each call still asks the export for a fresh interface.
        /// </summary>
        public static RT_IntegratedLibrary.IModelTypeManager LoadModelTypeManager()
        {
            return CreateInterfaceFromLibrary<RT_IntegratedLibrary.IModelTypeManager>(IntegratedLibraryName, "LibApi_GetModelTypeManager", ref integratedLibraryHandle);
        }

        public static RT_IntegratedLibrary.IDeviceSheetManager GetDeviceSheetManager()
        {
            return CreateInterfaceFromLibrary<RT_IntegratedLibrary.IDeviceSheetManager>(IntegratedLibraryName, "LibApi_GetDeviceSheetManager", ref integratedLibraryHandle);
        }

        public static RT_SupplierManager.ISupplierManager GetSupplierManager()
        {
            return CreateInterfaceFromLibrary<RT_SupplierManager.ISupplierManager>(IntegratedLibraryName, "LibApi_GetSupplierManager", ref integratedLibraryHandle);
        }

        public static RT_IntegratedLibrary.IIntegratedLibraryManager LoadIntegratedLibraryManager()
        {
            return CreateInterfaceFromLibrary<RT_IntegratedLibrary.IIntegratedLibraryManager>(IntegratedLibraryName, "LibApi_GetLibraryManager", ref integratedLibraryHandle);
        }
        
        public static RT_LibraryInterface.ILibraryInterface GetLibraryInterface()
        {
            return CreateInterfaceFromLibrary<RT_LibraryInterface.ILibraryInterface>(LibraryInterfaceName, "GetLibraryInterface2", ref libraryInterfaceHandle);
        }

        /// <summary>
        /// Returns null when the client cannot start the plug-in server, or when the module does
        /// not implement IPartSearchServer. With no client at all, the conditional access also
        /// yields null.
        /// </summary>
        private static RT_PartSearch.IPartSearchServer GetPartSearchServer()
        {
            var client = DXP.GlobalVars.Client;
            if (client != null && !client.StartServer("Melnotro.Edp.PartSearch.Plugin"))
            {
                return null;
            }

            var serverModuleByName = client?.GetServerModuleByName("Melnotro.Edp.PartSearch.Plugin");

            return serverModuleByName as RT_PartSearch.IPartSearchServer;
        }

        public static bool InitializePartSearchServer()
        {
            return GetPartSearchServer() != null;
        }

        public static RT_PartSearch.IPartSearchManager GetPartSearchManager()
        {
            return GetPartSearchServer()?.GetPartSearchManager();
        }

        /// <summary>
        /// Both component search getters cast the same server module, so each returns null when the
        /// module lacks the requested interface.
        /// </summary>
        public static RT_ComponentSearch.IComponentSearch GetComponentSearch()
        {
            var serverModuleByName = GetComponentSearchServerModule();

            return serverModuleByName as RT_ComponentSearch.IComponentSearch;
        }

        public static RT_ComponentSearch.IComponentSearchCache GetComponentSearchCache()
        {
            var serverModuleByName = GetComponentSearchServerModule();

            return serverModuleByName as RT_ComponentSearch.IComponentSearchCache;
        }

        private static RT_ClientServerInterface.IServerModule GetComponentSearchServerModule()
        {
            var client = DXP.GlobalVars.Client;
            if (client != null && !client.StartServer("Melnotro.Edp.ComponentSearch.Plugin"))
            {
                return null;
            }

            return client?.GetServerModuleByName("Melnotro.Edp.ComponentSearch.Plugin");
        }

        /// <summary>
        /// Each EDMS manager is created once, on the dispatcher thread when needed, and then
        /// returned from its static field.
        /// </summary>
        public static Rt_EDMS.IEDMS_DXPServerManager GetDXPServerManager()
        {
            return dxpServerManager ?? (dxpServerManager = CreateInterfaceFromLibraryInMainThread<Rt_EDMS.IEDMS_DXPServerManager>(EdmsLibraryName, "API_GetEDMS_DXPServerManager", ref edmsInterfaceLibraryHandle));
        }

        public static Rt_EDMS.IEDMS_AFSManager GetAFSManager()
        {
            return afsManager ?? (afsManager = CreateInterfaceFromLibraryInMainThread<Rt_EDMS.IEDMS_AFSManager>(EdmsLibraryName, "API_GetEDMS_AFSManager", ref edmsInterfaceLibraryHandle));
        }

        public static Rt_EDMS.IEDMS_VaultFileCache GetEDMS_VaultFileCache()
        {
            return vaultFileCache ?? (vaultFileCache = CreateInterfaceFromLibraryInMainThread<Rt_EDMS.IEDMS_VaultFileCache>(EdmsLibraryName, "API_GetEDMS_VaultFileCache", ref edmsInterfaceLibraryHandle));
        }

        public static Rt_EDMS.IEDMS_VaultManager GetVaultManager()
        {
            return vaultManager ?? (vaultManager = CreateInterfaceFromLibraryInMainThread<Rt_EDMS.IEDMS_VaultManager>(EdmsLibraryName, "API_GetEDMS_VaultManager", ref edmsInterfaceLibraryHandle));
        }

        /// <summary>
        /// Not cached: each call asks the export for a new object on the calling thread, reusing
        /// the shared EDMS handle.
        /// </summary>
        public static Rt_EDMS.IEDM_RawSearchOptions CreateEDMS_RawSearchOptions()
        {
            return CreateInterfaceFromLibrary<Rt_EDMS.IEDM_RawSearchOptions>(EdmsLibraryName, "CreateEDMS_RawSearchOptions", ref edmsInterfaceLibraryHandle);
        }

        public static Rt_EDMS.IEDM_RawSearchBaseOptions CreateEDMS_RawSearchBaseOptions()
        {
            return CreateInterfaceFromLibrary<Rt_EDMS.IEDM_RawSearchBaseOptions>(EdmsLibraryName, "CreateEDMS_RawSearchBaseOptions", ref edmsInterfaceLibraryHandle);
        }

        public static Rt_EDMS.IEDM_SearchOptions CreateEDMS_SearchOptions()
        {
            return CreateInterfaceFromLibrary<Rt_EDMS.IEDM_SearchOptions>(EdmsLibraryName, "CreateEDMS_SearchOptions", ref edmsInterfaceLibraryHandle);
        }

        public static Rt_EDMS.IParameterValueConvertorFactory CreateEDMS_ParameterValueConvertorFactory()
        {
            return CreateInterfaceFromLibrary<Rt_EDMS.IParameterValueConvertorFactory>(EdmsLibraryName, "CreateEDMS_ParameterValueConvertorFactory", ref edmsInterfaceLibraryHandle);
        }

        /// <summary>
        /// Calls LoadLibrary on every call without storing the handle. It throws instead of
        /// returning null when loading fails, when the export returns a non-zero code, or when the
        /// pointer is null. An object lacking IPartCatalog2 still gives null.
        /// </summary>
        public static RT_Catalog2.IPartCatalog2 GetPartCatalog(string vaultGuid)
        {
            var libraryHandle = WindowsAPI.LoadLibrary(MelnotroSystemPath + "PartCatalogInterface.dll");
            if (libraryHandle == IntPtr.Zero)
            {
                throw new Exception("Could not load library PartCatalogInterface");
            }

            var function = (GetPartCatalogDelegate)WindowsAPI.GetFunctionAddress(libraryHandle, "API_CreatePartCatalog", typeof(GetPartCatalogDelegate));

            var code = function.Invoke(vaultGuid, out var ptr);

            if (code != 0)
            {
                throw new Exception(string.Format("Call the function API_CreatePartCatalog returns error code {0}", code));
            }

            if (ptr == IntPtr.Zero)
            {
                throw new Exception("API_CreatePartCatalog returns null");
            }

            return Marshal.GetObjectForIUnknown(ptr) as RT_Catalog2.IPartCatalog2;
        }

        /// <summary>
        /// Looks the UnifiedComponent module up first, and starts the server only when the module
        /// is missing. Returns null with no client, when the server does not start, or when the
        /// module lacks IComponentLibraryManager.
        /// </summary>
        public static Rt_ComponentLibrary.IComponentLibraryManager GetComponentLibraryManager()
        {
            var client = DXP.GlobalVars.Client;
            if (client == null)
            {
                return null;
            }

            var serverModule = client.GetServerModuleByName("UnifiedComponent");
            if (serverModule == null && client.StartServer("UnifiedComponent"))
            {
                serverModule = client.GetServerModuleByName("UnifiedComponent");
            }

            return serverModule as Rt_ComponentLibrary.IComponentLibraryManager;
        }

        /// <summary>
        /// When a WPF application with a dispatcher thread exists and the caller is on another
        /// thread, creation runs synchronously on that thread. Otherwise it runs on the caller's
        /// thread.
        /// </summary>
        private static T CreateInterfaceFromLibraryInMainThread<T>(string libraryName, string procedureName, ref IntPtr library) where T : class
        {
            if (System.Windows.Application.Current?.Dispatcher?.Thread != null && Thread.CurrentThread != System.Windows.Application.Current.Dispatcher.Thread)
            {
                var result = default(T);
                // A lambda cannot capture a ref parameter, so the handle goes through a local that
                // starts at zero. That local is copied back only if the shared handle is still
                // unset.
                var output = IntPtr.Zero;
                System.Windows.Application.Current.Dispatcher.Invoke(() => { result = CreateInterfaceFromLibrary<T>(libraryName, procedureName, ref output); });
                if (library == IntPtr.Zero)
                {
                    library = output;
                }
                return result;
            }
            return CreateInterfaceFromLibrary<T>(libraryName, procedureName, ref library);
        }

        /// <summary>
        /// Loads the library only while the handle is zero and keeps the handle for later calls.
        /// The export is called as an InterfaceEntry, and on return code 0 its pointer is wrapped
        /// as a COM object and cast with as, so a wrong interface type gives null. A failed load or
        /// a non-zero code also returns null.
        /// </summary>
        private static T CreateInterfaceFromLibrary<T>(string libraryName, string procedureName, ref IntPtr library) where T : class
        {
            if (library == IntPtr.Zero)
            {
                library = WindowsAPI.LoadLibrary(MelnotroSystemPath + libraryName);
            }

            if (library != IntPtr.Zero)
            {
                var function = (InterfaceEntry)WindowsAPI.GetFunctionAddress(library, procedureName, typeof(InterfaceEntry));
                if (function(out IntPtr ptr) == 0)
                {
                    return Marshal.GetObjectForIUnknown(ptr) as T;
                }
            }

            return null;
        }
    }
}
