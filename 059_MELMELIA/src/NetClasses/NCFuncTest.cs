/*
 * Groups the nets, devices and pins covered by one named functional test. Identity rests on Name
 * alone, compared ordinally, so two instances with equal names are equal whatever their contents.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public class NCFuncTest : IEquatable<NCFuncTest>
    {
        public const string DefaultFuncTestName = "Device File Tests";
        public const string Dot6FuncTestName = "1149.6 (AC) Tested";

        public string             Name { get; }
        /// <summary>
        /// The collections are created empty in the constructor and have no setters, so callers
        /// fill them in place.
        /// </summary>
        public HashSet<NCNetBase> Nets { get; }
        public HashSet<NCComponent> Devices { get; }
        public PinList Pins { get; }

        public NCFuncTest(string name)
        {
            Name = name;
            Nets = new HashSet<NCNetBase>();
            Devices = new HashSet<NCComponent>();
            Pins = new PinList();

        }

        public bool Equals(NCFuncTest other)
        {
            return other != null && string.Equals(Name, other.Name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as NCFuncTest);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
