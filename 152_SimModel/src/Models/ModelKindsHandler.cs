/*
 * Maps legacy kind and subkind pairs to model kind names and groups model kinds into device
 * families. It uses a static array of dictionaries: the first holds general kinds, and each later
 * one holds one transistor family. GetModelKindByLegacyKind searches the dictionaries in order.
 * InSameGroup uses only the family dictionaries to decide whether two kinds belong together.
 * GetAvailableModelKinds reads the kind list from the native engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SimModel.Infrastructure;

namespace SimModel.Models
{
    internal class ModelKindsHandler
    {
        /// <summary>
        /// Tuple keys compare by value using ordinal, case-sensitive string equality, so
        /// ("Transistor", "PNP") must match exactly. Several legacy subkinds can map to one kind;
        /// for example, BJT and NPN both map to NPN Bipolar Transistor.
        /// </summary>
        private static readonly Dictionary<Tuple<string, string>, string>[] modelKindsByLegacyKinds =
        {
            new Dictionary<Tuple<string, string>, string>()
            {
                { new Tuple<string, string>("General", "Resistor"), "Resistor" },
                { new Tuple<string, string>("General", "Capacitor"), "Capacitor" },
                { new Tuple<string, string>("General", "Inductor"), "Inductor" },
                { new Tuple<string, string>("General", "Diode"), "Diode" },
                { new Tuple<string, string>("General", "Zener"), "Zener" },
                { new Tuple<string, string>("General", "Mutual Inductance"), "Mutual Inductance" },
                { new Tuple<string, string>("Switch", "Voltage-Controlled"), "V Switch" },
                { new Tuple<string, string>("Switch", "Current-Controlled"), "I Switch" },
                { new Tuple<string, string>("Transmission Line", "Lossless"), "LC Line" },
                { new Tuple<string, string>("Transmission Line", "Lossy"), "Lossy Transmission Line" },
                { new Tuple<string, string>("Transmission Line", "Uniform Distributed RC"), "Uniform Distributed RC line" },
                { new Tuple<string, string>("Voltage Source", "Equation"), "Functional Voltage Source" },
                { new Tuple<string, string>("Voltage Source", "2-pin Voltage-Controlled"), "Voltage Dependent Voltage Source" },
                { new Tuple<string, string>("Voltage Source", "Voltage-Controlled"), "4-pin Voltage Dependent Voltage Source" },
                { new Tuple<string, string>("Voltage Source", "Current-Controlled"), "Current Dependent Voltage Source" },
                { new Tuple<string, string>("Current Source", "Equation"), "Functional Current Source" },
                { new Tuple<string, string>("Current Source", "2-pin Voltage-Controlled"), "Voltage Dependent Current Source" },
                { new Tuple<string, string>("Current Source", "Voltage-Controlled"), "4-pin Voltage Dependent Current Source" },
                { new Tuple<string, string>("Current Source", "Current-Controlled"), "Current Dependent Current Source" },
                { new Tuple<string, string>("General", "Transformer"), "Transformer" },
                { new Tuple<string, string>("General", "Opamp"), "Opamp" },
                { new Tuple<string, string>("General", "Comparator"), "Comparator" },
                { new Tuple<string, string>("General", "Coupled Inductors"), "Coupled Inductors" },
                { new Tuple<string, string>("General", "Potentiometer"), "Potentiometer" },
                { new Tuple<string, string>("General", "Resistor(Variable)"), "Variable Resistor" },
                { new Tuple<string, string>("Initial Condition", "Set Initial Condition"), "Initial Condition" },
                { new Tuple<string, string>("Initial Condition", "Initial Node Voltage Guess"), "Initial Node Voltage Guess" },
            },
            new Dictionary<Tuple<string, string>, string>()
            {
                { new Tuple<string, string>("Transistor", "BJT"), "NPN Bipolar Transistor" },
                { new Tuple<string, string>("Transistor", "NPN"), "NPN Bipolar Transistor" },
                { new Tuple<string, string>("Transistor", "PNP"), "PNP Bipolar Transistor" },
                { new Tuple<string, string>("Transistor", "NPN4"), "NPN4 Bipolar Transistor" },
                { new Tuple<string, string>("Transistor", "PNP4"), "PNP4 Bipolar Transistor" },
            },
            new Dictionary<Tuple<string, string>, string>()
            {
                { new Tuple<string, string>("Transistor", "JFET"), "NJFET" },
                { new Tuple<string, string>("Transistor", "NJFET"), "NJFET" },
                { new Tuple<string, string>("Transistor", "PJFET"), "PJFET" },
            },
            new Dictionary<Tuple<string, string>, string>()
            {
                { new Tuple<string, string>("Transistor", "MOSFET"), "NMOS" },
                { new Tuple<string, string>("Transistor", "NMOS"), "NMOS" },
                { new Tuple<string, string>("Transistor", "PMOS"), "PMOS" },
                { new Tuple<string, string>("Transistor", "DNMOS"), "DNMOS" },
                { new Tuple<string, string>("Transistor", "DPMOS"), "DPMOS" },
            },
            new Dictionary<Tuple<string, string>, string>()
            {
                { new Tuple<string, string>("Transistor", "MESFET"), "NMF" },
                { new Tuple<string, string>("Transistor", "NMF"), "NMF" },
                { new Tuple<string, string>("Transistor", "PMF"), "PMF" },
            },
        };

        /// <summary>
        /// This is an iterator, so the native call runs only when enumeration starts and runs again
        /// on every new enumeration. The result points to modelKindsNumber string pointers, which
        /// are yielded in order.
        /// </summary>
        public static IEnumerable<string> GetAvailableModelKinds()
        {
            var getModelKindsResult = SimDataEngineImports.GetAvailableModelKindList(out var modelKindsNumber);

            if (modelKindsNumber != 0)
            {
                var stringPtrs = new IntPtr[modelKindsNumber];
                Marshal.Copy(getModelKindsResult, stringPtrs, 0, stringPtrs.Length);

                for (int i = 0; i < stringPtrs.Length; i++)
                {
                    var result = Marshal.PtrToStringAnsi(stringPtrs[i]);
                    yield return result;
                }
            }
        }

        public static string GetModelKindByLegacyKind(string kind, string subkind)
        {
            // Null is returned only when both parts are empty. A pair with one empty part is still
            // looked up, finds no entry and falls back to General.
            if (string.IsNullOrEmpty(kind) && string.IsNullOrEmpty(subkind))
            {
                return null;
            }

            // The first dictionary holding the pair wins. For example, ("Transistor", "MOSFET") is
            // found in the fourth dictionary and returns NMOS, while an unknown pair such as
            // ("Transistor", "IGBT") returns General.
            foreach (var modelKindsByLegacyKind in modelKindsByLegacyKinds)
            {
                var key = new Tuple<string, string>(kind, subkind);
                if (modelKindsByLegacyKind.ContainsKey(key))
                {
                    return modelKindsByLegacyKind[key];
                }
            }
            return "General";
        }

        public static bool InSameGroup(string modelKind1, string modelKind2)
        {
            // Identical strings, including two nulls, count as one group before any table lookup.
            if (modelKind1 == modelKind2)
            {
                return true;
            }

            // The general dictionary is skipped, so general kinds only ever match themselves. The
            // first family that contains either kind decides the result. NMOS and PMOS both sit in
            // the MOSFET family and give true. NMOS and NJFET stop at the JFET family, which holds
            // only NJFET, and give false.
            foreach (var modelKindsByLegacyKind in modelKindsByLegacyKinds)
            {
                var defaultModelKinds = modelKindsByLegacyKinds.First();
                if (modelKindsByLegacyKind != defaultModelKinds)
                {
                    var modelKind1InGroup = modelKindsByLegacyKind.Values.Contains(modelKind1);
                    var modelKind2InGroup = modelKindsByLegacyKind.Values.Contains(modelKind2);
                    if (modelKind1InGroup || modelKind2InGroup)
                    {
                        return modelKind1InGroup && modelKind2InGroup;
                    }
                }
            }

            // Reached when neither kind appears in any family, for example Resistor against
            // Capacitor.
            return false;
        }
    }
}
